using System;
using UnityEngine;

namespace GeneralPackage.Scripts.Ads
{
    /// <summary>
    /// Time helpers for ad cooldowns, which are stored as DateTime.ToBinary values, and for
    /// analytics time stamps. There is no time server, so "server" time is the device's UTC time.
    /// </summary>
    public static class TimeUtils
    {
        public const string STYLE_ANALYTICS_DATETIME = "yyyy-MM-dd HH:mm:ss";

        private static DateTimeOffset _startTime = DateTimeOffset.Now;

        /// <summary>
        /// The clock the ad cooldowns run on: the time the game started plus the game time since
        /// (Time.realtimeSinceStartup), so a cooldown passes as the game runs, whatever the device
        /// clock says.
        /// </summary>
        public static DateTimeOffset Now => _startTime.AddSeconds(Time.realtimeSinceStartup);

        /// <summary>
        /// A new start of the player starts the clock again.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
        private static void ClearSession()
        {
            _startTime = DateTimeOffset.Now;
        }

        public static long GetMillisecondsFromSeconds(long seconds)
        {
            return seconds * 1000;
        }

        /// <summary>
        /// Whether the game clock (Now, local time) has reached the date stored with
        /// DateTime.ToBinary. A zero date (never set) is always passed.
        /// </summary>
        public static bool IsNowAfterDate(long binaryDate)
        {
            return Now.LocalDateTime >= DateTime.FromBinary(binaryDate);
        }

        public static DateTime GetCurrentServerDateTime()
        {
            return DateTime.UtcNow;
        }

        /// <summary>
        /// Seconds since the Unix epoch.
        /// </summary>
        public static long GetCurrentServerDateTimeSecond()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}
