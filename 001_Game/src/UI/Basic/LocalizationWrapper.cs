using System;
using System.Linq;

namespace UI.Basic
{
    /// <summary>
    /// Turns localization keys into display text. No translation table is loaded, so a key is its
    /// own text and the parameters follow it in order.
    /// </summary>
    public static class LocalizationWrapper
    {
        public static string Complete => GetParamText("COMPLETE", Array.Empty<object>());
        public static string NotAComplete => GetParamText("NOT_A_COMPLETE", Array.Empty<object>());
        public static string MissionForProgression => GetParamText("MISSION_FOR_PROGRESSION", Array.Empty<object>());

        /// <summary>
        /// For example, "PROGRESS_REACHEDCOINCOUNT_ACTIONS_COUNT" with "100" gives
        /// "PROGRESS_REACHEDCOINCOUNT_ACTIONS_COUNT 100".
        /// </summary>
        public static string GetParamText(string key, object[] parameters)
        {
            return string.Join(" ", parameters.Prepend(key));
        }
    }
}
