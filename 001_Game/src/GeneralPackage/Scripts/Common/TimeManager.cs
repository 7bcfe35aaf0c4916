using GeneralPackage.Scripts.Ads;

namespace GeneralPackage.Scripts.Common
{
    /// <summary>
    /// Time for saved timers, as a Unix timestamp in seconds, on the clock the ad cooldowns run on (the time the
    /// game started plus the game time since).
    /// </summary>
    public static class TimeManager
    {
        public static long TimeStamp => TimeUtils.Now.ToUnixTimeSeconds();
    }
}
