using System.Globalization;
using UnityEngine;

namespace GeneralPackage.Scripts.Ads
{
    /// <summary>
    /// Ad timing values kept in PlayerPrefs, so they survive a restart.
    /// </summary>
    public static class ParamsManager
    {
        /// <summary>
        /// Until when (DateTime.ToBinary) rewarded videos cool down after the last one.
        /// </summary>
        public static readonly LongParam RewardedTime = new LongParam("RewardedTime");

        /// <summary>
        /// A long value stored in PlayerPrefs under its key; a key never set reads as 0.
        /// </summary>
        public class LongParam
        {
            private readonly string _key;

            public LongParam(string key)
            {
                _key = key;
            }

            public long Value
            {
                get => long.TryParse(PlayerPrefs.GetString(_key, "0"), NumberStyles.Integer, CultureInfo.InvariantCulture, out long value) ? value : 0;
                set
                {
                    PlayerPrefs.SetString(_key, value.ToString(CultureInfo.InvariantCulture));
                    PlayerPrefs.Save();
                }
            }
        }
    }
}
