using System;

namespace GeneralPackage.Scripts.Common
{
    public static class TimeSpanExtensions
    {
        /// <summary>
        /// Minutes and seconds, with hours in front from one hour on: 05:30, 1:02:03.
        /// </summary>
        public static string PrintTime(this TimeSpan time)
        {
            int hours = (int)time.TotalHours;

            return hours > 0
                ? $"{hours}:{time.Minutes:00}:{time.Seconds:00}"
                : $"{time.Minutes:00}:{time.Seconds:00}";
        }
    }
}
