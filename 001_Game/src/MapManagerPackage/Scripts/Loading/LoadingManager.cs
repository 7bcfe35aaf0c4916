using UnityEngine;
using Object = UnityEngine.Object;

namespace MapManagerPackage.Scripts.Loading
{
    public class LoadingManager : MonoBehaviour
    {
        /// <summary>
        /// Static flags outlive this component, so their values carry over when the loading object
        /// is destroyed or recreated.
        /// </summary>
        static bool rs;
        static LoadingManager rt;
        bool initizlized;
        public static bool TestMode { get; set; }
        /// <summary>
        /// True only when the log filter is Error and TestMode is off; turning TestMode on makes it
        /// false whatever the filter is.
        /// </summary>
        public static bool IsDevice => Debug.unityLogger.filterLogType == LogType.Error && !TestMode;

        /// <summary>
        /// Runs once before the first scene loads, so nothing in that scene can run ahead of it.
        /// </summary>
        [UnityEngine.RuntimeInitializeOnLoadMethod(UnityEngine.RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void Initialization()
        {
        }

        /// <summary>
        /// Only this class can assign the instance; everyone else just reads it.
        /// </summary>
        public static LoadingManager Instance { get; private set; }

        void Awake()
        {
        }

        void Load()
        {
        }

        public static void StopGame()
        {
        }

        public static void ResumeGame()
        {
        }

        void OnDestroy()
        {
        }
    }
}
