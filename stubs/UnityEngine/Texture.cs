// Stand-in for UnityEngine.Texture, Texture2D, RenderTexture, Sprite, Font, TextureFormat, RenderTextureFormat (Unity engine): textures are
// real pixel buffers (a render texture stays as cleared, since nothing is drawn); sprites and fonts are plain state.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }
    public enum RenderTextureFormat { RGB565 = 4, Default = 7 }

    public class Texture : Object
    {
        internal Color[] pixels = new Color[0];
        internal int w, h;

        public int width { get { return w; } }
        public int height { get { return h; } }

        internal void Allocate(int width, int height)
        {
            w = width;
            h = height;
            pixels = new Color[width * height];
        }

        internal override Object CloneAsset()
        {
            var t = (Texture)base.CloneAsset();
            t.pixels = (Color[])pixels.Clone();
            return t;
        }
    }

    public class Texture2D : Texture
    {
        static Texture2D white;

        internal Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// The format and mipmap arguments are ignored and every texture keeps full colour pixels,
        /// while Unity stores the requested format.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { Allocate(width, height); }

        public static Texture2D whiteTexture
        {
            get
            {
                if (white == null) { white = new Texture2D(4, 4); white.SetPixels(Enumerable.Repeat(Color.white, 16).ToArray()); }
                return white;
            }
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = color;
        }

        public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, pixels.Length); }

        public Color32[] GetPixels32() { return pixels.Select(c => (Color32)c).ToArray(); }

        public void SetPixels32(Color32[] colors) { for (int i = 0; i < pixels.Length; i++) pixels[i] = colors[i]; }

        /// <summary>
        /// Does nothing because pixels live only in this array, while Unity's Apply uploads them to
        /// the GPU.
        /// </summary>
        public void Apply() { }

        // Reads a region of the active render texture (the screen, when none is active, is never drawn: black).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture src = RenderTexture.active;
            for (int j = 0; j < (int)source.height; j++)
                for (int i = 0; i < (int)source.width; i++)
                {
                    int sx = (int)source.x + i, sy = (int)source.y + j;
                    bool inside = src != null && sx >= 0 && sy >= 0 && sx < src.w && sy < src.h;
                    SetPixel(destX + i, destY + j, inside ? src.pixels[sy * src.w + sx] : Color.black);
                }
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        public int antiAliasing { get; set; } = 1;

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { Allocate(width, height); }

        public bool Create() { return true; }
        public void Release() { }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }

        /// <summary>
        /// Every sprite here has a fixed 2 by 2 rect, while Unity's sprite rect comes from its
        /// texture region.
        /// </summary>
        internal Sprite() { rect = new Rect(0, 0, 2, 2); }
    }

    public class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }

        public static string[] GetOSInstalledFontNames()
        {
            var dirs = new[] { "/usr/share/fonts", "/Library/Fonts", "/System/Library/Fonts", Environment.GetFolderPath(Environment.SpecialFolder.Fonts) };
            return dirs.Where(d => d != "" && Directory.Exists(d))
                .SelectMany(d => Directory.GetFiles(d, "*.*", SearchOption.AllDirectories))
                .Where(f => f.EndsWith(".ttf") || f.EndsWith(".otf") || f.EndsWith(".ttc"))
                .Select(Path.GetFileNameWithoutExtension).Distinct().ToArray();
        }

        /// <summary>
        /// The size argument is ignored and no OS font is loaded.
        /// </summary>
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) { return new Font(fontname); }
    }
}
