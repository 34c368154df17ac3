// Stand-in for UnityEngine.SceneManagement (Unity engine): records the scenes the game asks to load (scenes are not written).
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "" };
        public static readonly List<string> LoadedScenes = new List<string>();
        public static string LastLoadedScene { get { return LoadedScenes.Count == 0 ? null : LoadedScenes[LoadedScenes.Count - 1]; } }

        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(string sceneName)
        {
            LoadedScenes.Add(sceneName);
            Debug.Log("SceneManager.LoadScene: " + sceneName);
            active = new Scene { name = sceneName };
        }

        internal static void Reset()
        {
            LoadedScenes.Clear();
            active = new Scene { name = "" };
        }
    }
}
