using UnityEngine;

namespace GeneralPackage.Scripts.Common
{
    /// <summary>
    /// Bool flags stored in PlayerPrefs as 1 or 0.
    /// </summary>
    public static class PlayerPrefsHelper
    {
        /// <summary>
        /// A key never set reads as false.
        /// </summary>
        public static bool GetBool(string key)
        {
            return PlayerPrefs.GetInt(key, 0) == 1;
        }

        public static void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
}
