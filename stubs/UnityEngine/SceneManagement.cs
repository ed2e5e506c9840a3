// Stand-in for UnityEngine.SceneManagement: scenes are built from the stand-in player's build list.
using System;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        internal static void RaiseSceneLoaded(Scene scene)
        {
            Action<Scene, LoadSceneMode> handler = sceneLoaded;
            if (handler == null) return;
            foreach (Action<Scene, LoadSceneMode> h in handler.GetInvocationList())
            {
                try { h(scene, LoadSceneMode.Single); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        internal static void ClearSceneLoaded() { sceneLoaded = null; }

        public static Scene GetActiveScene() { return Player.activeScene; }

        /// <summary>Loads at the end of the current frame.</summary>
        public static void LoadScene(int sceneBuildIndex) { Player.RequestLoad(Player.Entry(sceneBuildIndex)); }

        public static void LoadScene(string sceneName) { Player.RequestLoad(Player.Entry(sceneName)); }

        /// <summary>Loads at the end of the current frame; the operation is done then.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Player.RequestLoad(Player.Entry(sceneBuildIndex)); }

        /// <summary>Ties a root object to the scene again, so the next load removes it; a child object
        /// (a placeholder, where the scene had a root) already goes with its root.</summary>
        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            if (go == null) throw new ArgumentException("The GameObject is null.");
            if (go.transform.parent == null) go.dontDestroy = false;
        }
    }
}
