/*
 * Holds game-wide settings as one ScriptableObject asset that code reaches through the static
 * Instance. Most members are plain serialized values read elsewhere. The methods look up per-side
 * entries in the configured lists and choose a clone limit by target type. Instance loads the
 * asset from a Resources folder by the type's name on first use and caches it.
 */
using System.Collections.Generic;
using GeneralPackage.Scripts.Ads;
using GeneralPackage.Scripts.Common.Purchases;
using GeneralPackage.Scripts.Inventory;
using Game.Scripts.Clone;
using MapManagerPackage.Scripts;
using UnityEngine;

namespace GeneralPackage.Scripts.Common
{
    [CreateAssetMenu(fileName = "GeneralSettings", menuName = "Game/GeneralSettings")]
    public class GeneralSettings : ScriptableObject
    {
        /// <summary>
        /// Unity's null check also treats a destroyed asset as null, so Instance loads it again in
        /// that case. If no asset is found, Resources.Load returns null and the load is tried again
        /// on each access.
        /// </summary>
        private static GeneralSettings _instance;

        /// <summary>
        /// The asset loaded from Resources by the type's name on first use.
        /// </summary>
        public static GeneralSettings Instance
        {
            get
            {
                if (_instance == null)
                    _instance = Resources.Load<GeneralSettings>(nameof(GeneralSettings));

                return _instance;
            }
        }

        public bool IsAnalyticsDebugging;
        public bool IsAdditionalDebugging;
        public AdsSettingsAsset AdsSettings;
        public PurchaseSettingsAsset PurchaseSettings;
        public List<ItemInstance> StartItems;

        [Header("Animators")] 
        public string AttackSpeedMultiplierName;
        public string MoveSpeedMultiplierName;
        
        [Header("ToolTip")]
        public string AdsNotReadyToolTipText;

        [Header("Passive Income")]
        public float ShowPassiveIncomeInterval;
        public float AddPassiveIncomeInterval;

        [Header("Clone")]
        public int MaxPlayerCloneCount;
        public int MaxMiningCloneCount;
        public float CloneDistanceTolerance;

        [Header("Display Names")]
        public string PlayerKillPrefix;
        public string CloneKillPrefix;
        public string RewardKillPrefix;
        public string BetweenNamesKillText;
        public string BetweenNamesMinerKillText;
        public string DefaultPlayerName;
        /// <summary>
        /// Read by side through GetNameColor.
        /// </summary>
        public List<NameColorData> NameColorDatas;

        [Header("Under Clone Names")]
        public string UnderPlayerName;
        public string UnderEnemyPrefix;
        public string NameIconCloneLeader;
        
        [Header("Join Text")]
        public string JoinPlayerText;
        public string JoinEnemyPostfix;

        [Header("Match Info Texts")]
        public string GunBuildingKillText;
        public int OfflineMatchDurationTime;
        
        [Space]
        public float PlayerTeleportTime;
        
        public ItemAsset CoinAsset;
        public ItemAsset GemAsset;

        public float DieTime;
        /// <summary>
        /// Read by side through GetSideMoneyFactor.
        /// </summary>
        public List<SideAndFactorData> ScoreboardMoneyFactors;
        
        [Header("Robot")]
        public float RobotInitAnimTime;
        public GameObject RobotConePrefab;
        
        [Header("Drone")]
        public float DroneDieTime;
        
        [Space]
        public string RegenPostfix;
        
        [Header("PlayerPower")]
        public float PlayerDamageMultiplier;
        public float PlayerHpMultiplier;
        
        [Header("Boss")]
        public float BossDieTime;
        public float HideBossHealthBarDelay;
        public float StartDissolveBossDelay;
        public float DissolveBossTime;
        public float ChangeBossTimeDelay;
        public float FirstBossSpawnDelay;
        public float CoinsPerHp;

        [Header("Building Stages")]
        public float StagesScaleTime;
        public LeanTweenType StagesTweenType;
        
        [Space]
        public string PrivacyPolicyUrl;

        /// <summary>
        /// The maps in the order they are played; the first is where a new player starts.
        /// </summary>
        public List<MapAsset> Maps;

        /// <summary>
        /// Uses the first entry whose Side matches; later entries for the same side are never read.
        /// </summary>
        public Color GetNameColor(CloneSide side)
        {
            var data = NameColorDatas.Find(d => d.Side == side);
            return data.Color;
        }

        /// <summary>
        /// Same lookup as GetNameColor but over ScoreboardMoneyFactors; the first match's Factor is
        /// returned as a double.
        /// </summary>
        public double GetSideMoneyFactor(CloneSide side)
        {
            var data = ScoreboardMoneyFactors.Find(d => d.Side == side);
            return data.Factor;
        }
        
        public int GetMaxCloneCount(CloneTargetType cloneTargetType)
        {
            // Only Clone uses MaxPlayerCloneCount. Every other target type uses
            // MaxMiningCloneCount.
            return cloneTargetType == CloneTargetType.Clone ? MaxPlayerCloneCount : MaxMiningCloneCount;
        }
    }
}
