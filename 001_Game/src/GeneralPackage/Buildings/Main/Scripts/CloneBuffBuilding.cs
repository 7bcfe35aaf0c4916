using Game.Scripts.Buffs;
using GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.ToolTips;
using GeneralPackage.Scripts.Inventory;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    public class CloneBuffBuilding : Building<CloneBuffBuildingState>, IGetUnlocked
    {
        [SerializeField]
        private float _delayStartBuyBuffAfterBuilding;
        
        [SerializeField]
        private CloneBuffBuildingView _view;
        
        [SerializeField]
        private PlayerChecker _playerChecker;
        
        [SerializeField, Header("Ads")]
        private PlayerChecker _adsPlayerChecker;

        [SerializeField]
        private Transform _dummyAdsButton;
        
        private CloneBuffBuildingAsset _cloneBuffBuildingAsset;
        
        private BuyBuffLogic _buyBuffLogic;
        
        private ChangeCostLogic _changeCostLogic;

        private CloneBuffBuildingAsset CloneBuffBuildingAsset => Asset as CloneBuffBuildingAsset;
        
        private float _timeToStartBuyBuff;
        
        /// <summary>
        /// Unlocked means a player is currently inside the checker, so this can change every frame.
        /// </summary>
        public bool GetIsUnlocked => _playerChecker.HasPlayer();

        protected override void OnInit()
        {
            // The delay is copied into a field but is not read again in the code shown.
            _timeToStartBuyBuff = _delayStartBuyBuffAfterBuilding;
            
            _changeCostLogic = new ChangeCostLogic();
            // The buff's own prices: its start cost until its condition is met, then its cost.
            var buffAsset = CloneBuffBuildingAsset.BuffAsset;
            _changeCostLogic.Init(buffAsset.UnlockGeneralCostConditionData, buffAsset.StartCost, buffAsset.Cost, _view);
            
            _buyBuffLogic = new BuyBuffLogic();
            var startLogic = new WaitTimeLogic();
            // Null is passed for base info and its icon, so the info logic is skipped; the
            // placement uses the building asset id.
            _buyBuffLogic.Init(startLogic, CloneBuffBuildingAsset.BuffAsset, CloneBuffBuildingAsset.StartBuffTime, _playerChecker, this, CanStartBuyBuff, _changeCostLogic, _adsPlayerChecker, _dummyAdsButton, null, null, CloneBuffBuildingAsset.Id);
            
            _playerChecker.OnPlayerEnter += OnPlayerEnter;
            
            // The bar shows the countdown to the next buy.
            _view.Init(startLogic);
        }

        private void UpdateLock()
        {
            UpdateLocked(!GetIsUnlocked);
        }

        protected override void OnBuildingComplete()
        {
            UpdateLock();
        }
        
        private void Update()
        {
            // Drives the buy countdown and ad button every frame.
            _buyBuffLogic.DoUpdate(Time.deltaTime);
        }

        public void UpdateLocked(bool locked)
        {
            State.Locked = locked;
        }

        private bool CanStartBuyBuff()
        {
            // The building stands, the player is at it and no clone buff is on.
            return State.IsPlaced && _playerChecker.HasPlayer() && BuffController.Instance.CanAddBuff(CloneBuffBuildingAsset.BuffAsset);
        }

        private void OnPlayerEnter()
        {
            // Unsubscribes after the first entry, making this a one-shot handler.
            _playerChecker.OnPlayerEnter -= OnPlayerEnter;
        }

        protected override void Clear()
        {
            // Unsubscribed again in case the player never entered.
            _playerChecker.OnPlayerEnter -= OnPlayerEnter;
            base.Clear();
        }
    }
}
