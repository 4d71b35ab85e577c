// Stands in for Unity's SceneManager and Scene: scenes have no content here; loading one (at the end of the current frame, see EngineLoop) destroys the old
// scene's root objects except those marked DontDestroyOnLoad, renames the active scene and fires sceneLoaded. Build indices are given in the order scenes are first named ("Boot" is 0).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        private static readonly List<string> s_BuildScenes = new List<string> { "Boot" };
        private static Scene s_Active = new Scene { name = "Boot", buildIndex = 0 };

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return s_Active; }

        public static void LoadScene(string sceneName) { EngineLoop.s_PendingScene = sceneName; }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= s_BuildScenes.Count)
            {
                Debug.LogError("Cannot load scene: Invalid scene index " + sceneBuildIndex);
                return;
            }
            LoadScene(s_BuildScenes[sceneBuildIndex]);
        }

        // Called by EngineLoop once the old scene's objects are gone.
        internal static void Activate(string sceneName)
        {
            if (!s_BuildScenes.Contains(sceneName)) s_BuildScenes.Add(sceneName);
            s_Active = new Scene { name = sceneName, buildIndex = s_BuildScenes.IndexOf(sceneName) };
            UnityAction<Scene, LoadSceneMode> handlers = sceneLoaded;
            if (handlers == null) return;
            foreach (UnityAction<Scene, LoadSceneMode> h in handlers.GetInvocationList())
            {
                try
                {
                    h(s_Active, LoadSceneMode.Single);
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        internal static void ResetState()
        {
            s_BuildScenes.Clear();
            s_BuildScenes.Add("Boot");
            s_Active = new Scene { name = "Boot", buildIndex = 0 };
            sceneLoaded = null;
        }
    }
}
