using MapManagerPackage.Scripts.Conditions;
using UnityEngine;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Inventory;
using Game.Scripts.Upgrades;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Building that counts down and spawns a clone once bought; an ad button can trigger a faster
    /// spawn while the player stands nearby.
    /// </summary>
    public class SpawnCloneByTriggerBuilding : Building<SpawnCloneByTriggerBuildingState>
    {
        #region Serialize Fields

        [SerializeField] private Transform _spawnPoint;

        [SerializeField] private ParticleSystem _spawnEffect;
        
        [SerializeField] private SpawnCloneByTriggerBuildingView _view;
        [SerializeField] private PlayerChecker _playerChecker;

        [SerializeField] private GunMorpherSequence _spawnEffectSequence;

        [Header("Ads")]
        [SerializeField] private PlayerChecker _adsPlayerChecker;
        [SerializeField] private Transform _dummyAdsButton;

        #endregion

        #region Private Fields

        private SpawnCloneByTriggerBuildingAsset SpawnCloneByTriggerBuildingAsset => Asset as SpawnCloneByTriggerBuildingAsset;
        private DynamicSpawnCloneData SpawnCloneData => State.SpawnData;

        private SpawnCloneByTriggerBuildingAsset _spawnCloneByTriggerBuildingAsset;
        private DynamicSpawnCloneData _spawnCloneData;
        private SpawnCloneLogic _spawnCloneLogic;
        private ChangeCostLogic _changeCostLogic;
        private AdsButtonLogic _adsButtonLogic;

        private GeneralPackage.Scripts.Common.ToolTips.StartBaseInfoLogic _startBaseInfoLogic;
        
        #endregion

        #region Public Methods

        protected override void OnInit()
        {
            _spawnCloneLogic = new SpawnCloneLogic();
            _changeCostLogic = new ChangeCostLogic();
            _adsButtonLogic = new AdsButtonLogic();
            _startBaseInfoLogic = new GeneralPackage.Scripts.Common.ToolTips.StartBaseInfoLogic();
            // The clones wear the gear their type has reached when each is spawned, and each is paid.
            var cloneTargetType = SpawnCloneByTriggerBuildingAsset.CloneTargetType;
            State.SpawnData = CloneFactory.CreateDynamicSpawnCloneData(SpawnCloneByTriggerBuildingAsset.Prefab,
                SpawnCloneByTriggerBuildingAsset.CloneSide, cloneTargetType, _spawnPoint, _spawnEffect,
                () => UpgradeController.Instance.GetCloneArmor(cloneTargetType),
                () => UpgradeController.Instance.GetCloneWeapons(cloneTargetType),
                SpawnCloneByTriggerBuildingAsset.SpawnInterval, SpawnCloneByTriggerBuildingAsset.SpawnInterval);
            State.SpawnData.SpawnCost = SpawnCloneByTriggerBuildingAsset.SpawnCost;

            // Not yet bought: the base info shows while spawning is locked. Bought now or later, the
            // cost shows again when OnBought fires.
            if (State is not SpawnCloneByTriggerBuildingState { IsPlaced: true })
            {
                _startBaseInfoLogic.Init(new GeneralPackage.Scripts.Common.ToolTips.BaseInfoData { Icon = Asset.Sprite, CanShow = CanShowBaseInfo });
            }

            State.OnBought += _changeCostLogic.Show;

            State.OnBought += _startBaseInfoLogic.TryStart;

            // The same CanStartSpawn guards both normal and forced spawns; ignoreLimit true with
            // int.MaxValue means no practical spawn cap.
            _spawnCloneLogic.Init(SpawnCloneData, SpawnCloneByTriggerBuildingAsset.UnlockGeneralCostConditionData, _spawnEffectSequence,
                CanStartSpawn, CanStartSpawn, OnStartSpawn, OnCloneSpawned, true, int.MaxValue);
            _view.Init(_spawnCloneLogic.GetSpawnTimeProgress);
            // The start cost shows until the unlock condition brings in the spawn cost.
            _changeCostLogic.Init(SpawnCloneByTriggerBuildingAsset.UnlockGeneralCostConditionData,
                SpawnCloneByTriggerBuildingAsset.StartSpawnCost, SpawnCloneByTriggerBuildingAsset.SpawnCost, _view);
            // Init hides the ad button first, so a bought state does not leave it active after
            // load; watching the ad forces a spawn.
            _adsButtonLogic.Init(GeneralPackage.Scripts.UI.UIFactory.Instance.CreateAdsButton(_dummyAdsButton, out _),
                _spawnCloneLogic.TryForceStartSpawn, _adsPlayerChecker, CanShowAdsButton, Asset.Id, Asset.Id, Asset.Id, 0);
        }

        /// <summary>
        /// A completed building counts as bought.
        /// </summary>
        protected override void OnBuildingComplete()
        {
            base.OnBuildingComplete();
            State.OnBought?.Invoke();
        }

        private void Update()
        {
            // Nothing ticks before purchase, so the countdown never advances for an unbought
            // building.
            if (!State.IsPlaced)
                return;

            _spawnCloneLogic.DoUpdate(Time.deltaTime);
            // The ad button shows while CanShowAdsButton holds and hides otherwise.
            _adsButtonLogic.DoUpdate(Time.deltaTime);
        }

        public bool CanStartSpawn()
        {
            return State.IsPlaced;
        }

        private void OnStartSpawn()
        {
            _view.UpdateView(true);
        }

        /// <summary>
        /// Runs from SpawnCloneLogic.Spawn after every clone is created, forced or not. The ad
        /// button hides meanwhile, as no spawn is counting down, and reappears with the next one.
        /// </summary>
        private void OnCloneSpawned()
        {
            // Marks the base info as complete once a clone exists.
            State.StartBaseInfoState = 1;
            StatisticController.Instance.SpawnCloneByTrigger();
        }

        public void SetBuffAsset(Game.Scripts.Buffs.CloneBuffAsset cloneBuffAsset)
        {
            _spawnCloneLogic.SetBuffAsset(cloneBuffAsset);
        }

        protected override void Clear()
        {
            // Resets the field copy; the State.SpawnData passed to SpawnCloneLogic is a separate
            // reference.
            _spawnCloneData = new DynamicSpawnCloneData();
            _spawnCloneLogic.Clear();
            base.Clear();
        }

        private bool CanShowAdsButton()
        {
            return _adsPlayerChecker.HasPlayer() && _spawnCloneLogic.IsDuringSpawn;
        }

        private bool CanShowBaseInfo()
        {
            return !_spawnCloneLogic.IsUnlocked;
        }

        #endregion
    }
}
