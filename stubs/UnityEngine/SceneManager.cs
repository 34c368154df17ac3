// Stand-in for UnityEngine.SceneManagement (Unity engine): records the scenes the game asks to load (scenes are not written).
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool isLoaded { get { return name != null; } }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "", buildIndex = 0 };
        public static readonly List<string> LoadedScenes = new List<string>();
        public static string LastLoadedScene { get { return LoadedScenes.Count == 0 ? null : LoadedScenes[LoadedScenes.Count - 1]; } }

        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex) { Load("#" + sceneBuildIndex, sceneBuildIndex, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Load(sceneName, -1, mode); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { LoadScene(sceneName); return new AsyncOperation(); }

        static void Load(string sceneName, int index, LoadSceneMode mode)
        {
            LoadedScenes.Add(sceneName);
            Debug.Log("SceneManager.LoadScene: " + sceneName);
            var s = new Scene { name = sceneName, buildIndex = index };
            if (mode == LoadSceneMode.Single) active = s;
        }

        internal static void Reset()
        {
            LoadedScenes.Clear();
            active = new Scene { name = "", buildIndex = 0 };
        }
    }
}
