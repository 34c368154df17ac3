using UnityEngine;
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
            pImage.sprite = Resources.Load<Sprite>("dress/icon/" + id);
            if (pNativeSize)
            {
                pImage.SetNativeSize();
            }
        }
    }
}
