using UnityEngine;

namespace Common.Ticker
{
    /// <summary>
    /// The game's clock for analytics.
    /// </summary>
    public class TimeProvider
    {
        public static TimeProvider Instance { get; } = new TimeProvider();

        /// <summary>
        /// Seconds since the app started.
        /// </summary>
        public float AppLifetime => Time.realtimeSinceStartup;
    }
}
