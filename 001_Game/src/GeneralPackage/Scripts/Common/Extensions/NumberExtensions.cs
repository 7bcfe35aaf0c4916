using System;
using UnityEngine;

namespace GeneralPackage.Scripts.Common.Extensions
{
    /// <summary>
    /// Rounding and display helpers for numbers.
    /// </summary>
    public static class NumberExtensions
    {
        public static float Round(this float value)
        {
            return Mathf.Round(value);
        }

        /// <summary>
        /// Rounds to the given number of decimals, e.g. 1234.56 to 1 gives 1234.6.
        /// </summary>
        public static float RoundTo(this float value, int digits)
        {
            float factor = Mathf.Pow(10, digits);
            return Mathf.Round(value * factor) / factor;
        }

        /// <summary>
        /// A currency amount as text, rounded to whole units: 81.37 gives 81, 79.9999 gives 80.
        /// </summary>
        public static string GetCurrencyValue(this double value)
        {
            return value.ToString("0");
        }

        /// <summary>
        /// A count of seconds as time text, e.g. 75 gives 01:15.
        /// </summary>
        public static string ToSimpleFormat(this long seconds)
        {
            return TimeSpan.FromSeconds(seconds).PrintTime();
        }
    }
}
