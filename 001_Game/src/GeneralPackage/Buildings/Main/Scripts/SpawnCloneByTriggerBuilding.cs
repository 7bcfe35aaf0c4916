using MapManagerPackage.Scripts.Conditions;
using UnityEngine;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Inventory;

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
            // Loading or not yet bought: show the start cost and bind the base info to spawn
            // progress. Otherwise the cost and ad button react only when OnBought fires.
            if (IsLoadingInitialized || State is not SpawnCloneByTriggerBuildingState { IsBought: true })
            {
                _changeCostLogic.SetCost(SpawnCloneByTriggerBuildingAsset.StartSpawnCost);
                _startBaseInfoLogic.Init(_spawnCloneLogic.GetSpawnTimeProgress, (percent) => State.StartBaseInfoState, (percent) => State.StartBaseInfoState = percent);
            }
            else
            {
                State.OnBought += _changeCostLogic.Show;
                State.OnBought += _adsButtonLogic.Deactivate;
            }
            // An already bought state must not leave the ad button active after load.
            if (State.IsBought)
                _adsButtonLogic.Deactivate();

            State.OnBought += _startBaseInfoLogic.Show;

            // The same CanStartSpawn guards both normal and forced spawns; ignoreLimit true with
            // int.MaxValue means no practical spawn cap.
            _spawnCloneLogic.Init(SpawnCloneData, SpawnCloneByTriggerBuildingAsset.UnlockGeneralCostConditionData, _spawnEffectSequence,
                CanStartSpawn, CanStartSpawn, OnStartSpawn, OnStartForceSpawn, true, int.MaxValue);
            _view.Init(_spawnCloneLogic.GetSpawnTimeProgress);
            _changeCostLogic.Init();
            _adsButtonLogic.Init();
        }

        private void Update()
        {
            // Nothing ticks before purchase, so the countdown never advances for an unbought
            // building.
            if (!State.IsBought)
                return;

            _spawnCloneLogic.DoUpdate(Time.deltaTime);
            if (CanShowAdsButton())
            {
                _adsButtonLogic.Activate();
                // Activate runs every frame while the condition holds, and each frame schedules
                // another delayed TryShowButton.
                this.CallActionWithDelay(0.1f, () => _adsButtonLogic.TryShowButton());
            }
        }

        public bool CanStartSpawn()
        {
            return State.IsBought;
        }

        private void OnStartSpawn()
        {
            _view.UpdateView(true);
        }

        /// <summary>
        /// Runs from SpawnCloneLogic.Spawn after every clone is created, forced or not, so the ad
        /// button hides and reappears after a delay each spawn.
        /// </summary>
        private void OnStartForceSpawn()
        {
            _adsButtonLogic.HideButton();
            _adsButtonLogic.ShowAfterDelay();
            // Marks the base info as complete once a clone exists.
            State.StartBaseInfoState = 1;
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
