// Stand-in for UnityEngine.SceneManagement (Unity engine): records the scenes the game asks to load (scenes are not written) and destroys the old scene's root objects, except those kept by DontDestroyOnLoad.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static readonly List<string> LoadedScenes = new List<string>();
        public static string LastLoadedScene { get { return LoadedScenes.Count == 0 ? null : LoadedScenes[LoadedScenes.Count - 1]; } }

        public static void LoadScene(string sceneName)
        {
            foreach (var go in GameObject.all.ToArray())
                if (go.transform.parent == null && !go.isAsset && !go.keptOnLoad) Object.Destroy(go);
            LoadedScenes.Add(sceneName);
            Debug.Log("SceneManager.LoadScene: " + sceneName);
        }

        internal static void Reset()
        {
            LoadedScenes.Clear();
        }
    }
}
