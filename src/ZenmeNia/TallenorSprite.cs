/*
 * Puts a sprite loaded from Resources onto a UI Image, by default resizing the image to the
 * sprite's native size; SetSprite hands its name straight on as the Resources path.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZenmeNia
{
    public static class TallenorSprite
    {
        public static void SetSprite(Image image, string spriteName, bool nativeSize = true)
        {
            SetSpriteWithRealPath(image, spriteName, nativeSize);
        }

        public static void SetSpriteWithRealPath(Image image, string path, bool nativeSize)
        {
            image.sprite = Resources.Load<Sprite>(path);
            if (nativeSize)
            {
                image.SetNativeSize();
            }
        }
    }
}
