using UnityEngine.UI;

namespace ZenmeNia
{
    /// <summary>
    /// One dress item of the configuration; its icon is the sprite "dress/icon/{id}".
    /// </summary>
    public class TallenorDressItemHolder
    {
        public string id;

        public void LoadIconImage(Image pImage, bool pNativeSize)
        {
            TallenorSprite.SetSpriteWithRealPath(pImage, "dress/icon/" + id, pNativeSize);
        }
    }
}
