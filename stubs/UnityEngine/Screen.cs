// Stand-in for UnityEngine.Screen (Unity engine): a settable screen size (portrait phone by default).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 640;
        public static int height { get; set; } = 1136;
    }
}
