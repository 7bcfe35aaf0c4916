using UnityEngine;

namespace GeneralPackage.Scripts.Common.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Writes the text to the log.
        /// </summary>
        public static void ConsoleLog(this string message)
        {
            Debug.Log(message);
        }
    }
}
