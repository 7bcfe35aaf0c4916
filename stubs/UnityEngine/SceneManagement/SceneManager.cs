// Stand-in for UnityEngine.SceneManagement: loading a scene calls the start's scene builder through the host.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex => Host.Scenes.IndexOf(name);
        public bool isLoaded => name != null;
    }

    public static class SceneManager
    {
        private static Scene _active;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => _active;
        public static int sceneCountInBuildSettings => Host.Scenes.Count;

        /// <summary>As in Unity, the new scene replaces the old one at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Host.RequestScene(sceneName);
        public static void LoadScene(int sceneBuildIndex) => LoadScene(Host.Scenes[sceneBuildIndex]);
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            LoadScene(sceneName);
            sceneLoaded += Done;
            return op;

            void Done(Scene s, LoadSceneMode m)
            {
                sceneLoaded -= Done;
                op.Complete();
            }
        }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(Host.Scenes[sceneBuildIndex]);

        internal static void SetActive(string name) => _active = new Scene { name = name };
        /// <summary>
        /// This stub always reports LoadSceneMode.Single and offers no additive load, whereas Unity
        /// passes the mode each scene was actually loaded with.
        /// </summary>
        internal static void RaiseLoaded() => sceneLoaded?.Invoke(_active, LoadSceneMode.Single);
    }
}
