/*
 * Sells a robot buff at a placed building. Init builds a cost logic that moves from the start
 * price to the regular one, a wait logic that times buys, and a buy logic that gets the player and
 * ads checkers, the ad button and CanStartBuyBuff as its gate. Once building ends, a player
 * entering the zone shows the cost, and a delay must pass before buying. Each frame while placed,
 * the delay counts down, the buy logic runs and the view learns whether a buff can be bought and
 * whether the inventory covers the current cost.
 */
namespace GeneralPackage.Buildings.Main.Scripts
{
    using Game.Scripts.Buffs;
    using Game.Scripts.Clone;
    using GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts;
    using GeneralPackage.Scripts.Common;
    using GeneralPackage.Scripts.Common.ToolTips;
    using GeneralPackage.Scripts.Inventory;
    using UnityEngine;

    public class RobotBuilding : Building<RobotBuildingState>, IGetUnlocked
    {
        [SerializeField]
        private float _delayStartBuyBuffAfterBuilding;

        [SerializeField]
        private RobotBuildingView _view;

        [SerializeField]
        private PlayerChecker _playerChecker;

        [SerializeField]
        [Header("Ads")]
        private PlayerChecker _adsPlayerChecker;

        [SerializeField]
        private Transform _dummyAdsButton;

        private RobotBuildingAsset _robotBuildingAsset;

        private BuyBuffLogic _buyBuffLogic;

        private ChangeCostLogic _changeCostLogic;

        private StartBaseInfoLogic _startBaseInfoLogic;

        /// <summary>
        /// Seconds left before buying may start after building ends.
        /// </summary>
        private float _timeToStartBuyBuff;

        private RobotBuildingAsset RobotBuildingAsset => _robotBuildingAsset;

        /// <summary>
        /// The building counts as unlocked once it is placed.
        /// </summary>
        public bool GetIsUnlocked => State.IsPlaced;

        protected override void OnInit()
        {
            _robotBuildingAsset = (RobotBuildingAsset)Asset;

            // The buff's own prices: its start cost until its condition is met, then its cost.
            var buffAsset = RobotBuildingAsset.BuffAsset;
            _changeCostLogic = new ChangeCostLogic();
            _changeCostLogic.Init(buffAsset.UnlockGeneralCostConditionData, buffAsset.StartCost, buffAsset.Cost, _view);
            _startBaseInfoLogic = new StartBaseInfoLogic();
            _buyBuffLogic = new BuyBuffLogic();
            var startLogic = new WaitTimeLogic();
            _buyBuffLogic.Init(startLogic, buffAsset, RobotBuildingAsset.StartBuffTime, _playerChecker, this, CanStartBuyBuff,
                _changeCostLogic, _adsPlayerChecker, _dummyAdsButton, _startBaseInfoLogic, Asset.Sprite, Asset.Id);
            // The bar shows the countdown to the next buy.
            _view.Init(startLogic);
            // The ads zone shows the cost from init, while the main zone is wired only when
            // building ends.
            _adsPlayerChecker.Init(null, OnPlayerEnter);
        }

        protected override void OnBuildingComplete()
        {
            base.OnBuildingComplete();
            // Before building ends, the main zone has no handler, so entering it shows nothing.
            _playerChecker.Init(null, OnPlayerEnter);
            // The delay restarts at its full value each time building ends.
            _timeToStartBuyBuff = _delayStartBuyBuffAfterBuilding;
        }

        private void Update()
        {
            if (State.IsPlaced == false)
                return;

            // Clamped at zero so a long frame cannot push it below zero: 0.5 left minus a 0.7
            // frame gives 0.
            _timeToStartBuyBuff = Mathf.Max(0, _timeToStartBuyBuff - Time.deltaTime);
            _buyBuffLogic.DoUpdate(Time.deltaTime);
            // The view is told a buff is available only when the delay is over and the buff
            // controller accepts this buff; affordability is checked against the current cost,
            // which the cost logic may have moved from the start price.
            _view.UpdateView(_timeToStartBuyBuff <= 0 && BuffController.Instance.CanAddBuff(RobotBuildingAsset.BuffAsset),
                InventoryManager.HasEnough(_changeCostLogic.CurrentCost));
        }

        private bool CanStartBuyBuff()
        {
            // Passed to the buy logic as its gate, so all three checks are made there each time it
            // asks: the player is in the zone, the delay is over and the buff can be added.
            return _playerChecker.HasPlayer() && _timeToStartBuyBuff <= 0 && BuffController.Instance.CanAddBuff(RobotBuildingAsset.BuffAsset);
        }

        private void OnPlayerEnter()
        {
            _changeCostLogic.Show();
        }

        protected override void Clear()
        {
            if (_playerChecker != null)
                _playerChecker.Clear();

            base.Clear();
        }
    }
}
