using UnityEngine;

namespace ZenmeNia
{
    public static class CCShot
    {
        /// <summary>
        /// Reads the rect of the screen into a new texture. The camera argument is not used: the
        /// shot is always of the screen.
        /// </summary>
        public static Texture2D GetScreenShotWithRect(Rect rect, Camera camera, TextureFormat format)
        {
            Texture2D shot = new Texture2D((int)rect.width, (int)rect.height, format, false);
            shot.ReadPixels(rect, 0, 0);
            shot.Apply();
            return shot;
        }
    }
}
