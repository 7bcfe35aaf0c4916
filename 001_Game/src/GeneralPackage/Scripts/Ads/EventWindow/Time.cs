using System;

namespace GeneralPackage.Scripts.Ads.EventWindow
{
    /// <summary>
    /// The clock event windows are measured against: the device's local time.
    /// </summary>
    public static class Time
    {
        public static DateTime GetNow() => DateTime.Now;
    }
}
