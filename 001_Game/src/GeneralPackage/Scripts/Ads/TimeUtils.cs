using System;

namespace GeneralPackage.Scripts.Ads
{
    /// <summary>
    /// Time helpers for ad cooldowns, which are stored as DateTime.ToBinary values, and for
    /// analytics time stamps. There is no time server, so "server" time is the device's UTC time.
    /// </summary>
    public static class TimeUtils
    {
        public const string STYLE_ANALYTICS_DATETIME = "yyyy-MM-dd HH:mm:ss";

        public static long GetMillisecondsFromSeconds(long seconds)
        {
            return seconds * 1000;
        }

        /// <summary>
        /// Whether the current local time has reached the date stored with DateTime.ToBinary.
        /// A zero date (never set) is always passed.
        /// </summary>
        public static bool IsNowAfterDate(long binaryDate)
        {
            return DateTime.Now >= DateTime.FromBinary(binaryDate);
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
