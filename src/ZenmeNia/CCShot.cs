using UnityEngine;

namespace ZenmeNia
{
    public static class CCShot
    {
        /// <summary>
        /// Reads the rect of the screen into a new texture; a camera, when given, is rendered first.
        /// </summary>
        public static Texture2D GetScreenShotWithRect(Rect rect, Camera camera, TextureFormat format)
        {
            if (camera != null)
            {
                camera.Render();
            }
            Texture2D shot = new Texture2D((int)rect.width, (int)rect.height, format, false);
            shot.ReadPixels(rect, 0, 0);
            shot.Apply();
            return shot;
        }
    }
}
