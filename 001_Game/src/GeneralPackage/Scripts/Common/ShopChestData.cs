using System;
using GeneralPackage.Scripts.Rewards;
using UnityEngine;

namespace GeneralPackage.Scripts.Common
{
    /// <summary>
    /// Settings for the timed shop chest, read from AdsSettingsAsset.
    /// </summary>
    [Serializable]
    public class ShopChestData
    {
        /// <summary>
        /// Stored as int, unlike the long cooldowns in AdsSettingsAsset.
        /// </summary>
        public int Cooldown;
        /// <summary>
        /// Seconds added to the cooldown for every chest ad watched.
        /// </summary>
        public int PenaltyCooldown;

        [SerializeReference]
        public RewardData RewardData;

        public string PlacementName;
    }
}
