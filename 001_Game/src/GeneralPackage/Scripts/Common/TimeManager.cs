using System;

namespace GeneralPackage.Scripts.Common
{
    /// <summary>
    /// Wall-clock time for saved timers, as a Unix timestamp in seconds.
    /// </summary>
    public static class TimeManager
    {
        public static long TimeStamp => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }
}
