/*
 * Keeps one LoadingManager alive across scene loads, and on the first Awake of a run it loads the
 * inventory and writes a missing player name before saving. Static flags are reset before the
 * first scene loads, so each run of the player starts clean. A copy that wakes later destroys its
 * own GameObject. StopGame and ResumeGame pause and resume by setting Time.timeScale.
 */
using GeneralPackage;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Inventory;
using UnityEngine;
using Object = UnityEngine.Object;

namespace MapManagerPackage.Scripts.Loading
{
    public class LoadingManager : MonoBehaviour
    {
        static bool isSaveLoaded;
        static LoadingManager keptInstance;
        bool isInitialized;
        public static bool TestMode { get; set; }
        public static bool IsDevice => Debug.unityLogger.filterLogType == LogType.Error && !TestMode;

        /// <summary>
        /// Without this reset, statics left from an earlier run could make Awake destroy the new
        /// instance or make Load skip.
        /// </summary>
        [UnityEngine.RuntimeInitializeOnLoadMethod(UnityEngine.RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void Initialization()
        {
            isSaveLoaded = false;
            keptInstance = null;
            Instance = null;
        }

        public static LoadingManager Instance { get; private set; }

        void Awake()
        {
            // A later copy removes its whole GameObject and returns before it can touch Instance.
            if (keptInstance != null && keptInstance != this)
            {
                Destroy(gameObject);
                return;
            }

            keptInstance = this;
            Instance = this;
            DontDestroyOnLoad(gameObject);

            // isInitialized guards this one object, while the static isSaveLoaded guards Load
            // across every instance.
            if (isInitialized)
                return;

            isInitialized = true;
            Load();
        }

        /// <summary>
        /// Loads the save and the inventory once per session; a player with no name gets the default one.
        /// </summary>
        void Load()
        {
            if (isSaveLoaded)
                return;

            isSaveLoaded = true;
            var generalState = SaveManager.GameState.GeneralState;
            InventoryManager.Load();

            if (string.IsNullOrEmpty(generalState.PlayerName))
            {
                generalState.PlayerName = GeneralSettings.Instance.DefaultPlayerName;
                // The save is written only when the default name was filled in.
                SaveManager.Save();
            }
        }

        public static void StopGame()
        {
            Time.timeScale = 0;
        }

        public static void ResumeGame()
        {
            Time.timeScale = 1;
        }

        void OnDestroy()
        {
            // A destroyed copy never became Instance, so this check keeps the live one registered.
            if (Instance == this)
                Instance = null;
        }
    }
}
