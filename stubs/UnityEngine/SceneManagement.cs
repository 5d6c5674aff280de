// Stand-in for UnityEngine.SceneManagement: LoadScene at frame end through the host's scene builders.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scene requests go to Engine.RequestScene; build indices come from a fixed list of names.
    /// </summary>
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        readonly string sceneName;
        public Scene(string name) { sceneName = name; }
        public string name { get { return sceneName; } }
        public bool IsValid() { return sceneName != null; }
        public int buildIndex { get { return SceneManager.BuildIndex(sceneName); } }
    }

    public static class SceneManager
    {
        static readonly string[] buildOrder = { "mainmenu", "worldmap", "gameplay" };

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static int BuildIndex(string name) { return System.Array.IndexOf(buildOrder, name); }

        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
        /// <summary>
        /// Additive is ignored here, unlike Unity, where it keeps the loaded scenes.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.RequestScene(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(buildOrder[sceneBuildIndex]); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { Engine.RequestScene(sceneName); return new AsyncOperation(); }
        public static Scene GetActiveScene() { return new Scene(Engine.CurrentScene); }

        internal static void RaiseSceneLoaded(Scene scene) { sceneLoaded?.Invoke(scene, LoadSceneMode.Single); }
        internal static void ResetHandlers() { sceneLoaded = null; }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public bool allowSceneActivation { get; set; } = true;
    }
}
