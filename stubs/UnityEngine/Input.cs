// Stand-in for UnityEngine.Input, Touch, KeyCode (Unity engine): input state that the host or a test sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly List<Touch> touches = new List<Touch>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// This stays true until SetKeyDown(key, false) is called, unlike Unity, where it is true
        /// only in the frame the key went down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        public static void SetTouches(params Touch[] value) { touches.Clear(); touches.AddRange(value); }
        public static void SetKeyDown(KeyCode key, bool down) { if (down) keysDown.Add(key); else keysDown.Remove(key); }

        internal static void Reset()
        {
            touches.Clear();
            keysDown.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
    }

    public enum KeyCode { R = 114, T = 116, Y = 121 }
}
