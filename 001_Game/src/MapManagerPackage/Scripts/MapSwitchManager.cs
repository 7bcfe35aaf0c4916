using GeneralPackage.Scripts.Common;
using MapManagerPackage.Scripts.UI;

namespace MapManagerPackage.Scripts
{
    public static class MapSwitchManager
    {
        /// <summary>
        /// Static, so this state lives for the whole session and is shared by every caller, not
        /// reset when a scene unloads.
        /// </summary>
        private static MapSwitchState mapSwitchState;
        
        private static string _mapSwitchName;
        /// <summary>
        /// Read-only from outside; only this class can change the name behind it.
        /// </summary>
        public static string MapSwitchName => _mapSwitchName;

        public static void Load()
        {
        }

        public static void LoadStartScene()
        {
        }

        private static void LoadScene(string sceneName)
        {
        }

        public static void StartLoadScene(string sceneName, bool isUseFade)
        {
        }

        private static void OnFadeIn()
        {
        }

        private static void Clear()
        {
        }

        public static void Reload()
        {
        }

        public static void LoadNextMap()
        {
        }
    }
}
