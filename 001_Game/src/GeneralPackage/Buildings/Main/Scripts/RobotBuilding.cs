namespace GeneralPackage.Buildings.Main.Scripts
{
    using Game.Scripts.Buffs;
    using Game.Scripts.Clone;
    using GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts;
    using GeneralPackage.Scripts.Common;
    using GeneralPackage.Scripts.Common.ToolTips;
    using GeneralPackage.Scripts.Inventory;
    using UnityEngine;

    /// <summary>
    /// Station that sells a timed buff once built and unlocked, with an ads option.
    /// </summary>
    public class RobotBuilding : Building<RobotBuildingState>, IGetUnlocked
    {
        /// <summary>
        /// Delay after construction before the buff can be bought, so buying does not start at
        /// once.
        /// </summary>
        [SerializeField]
        private float _delayStartBuyBuffAfterBuilding;

        [SerializeField]
        private RobotBuildingView _view;

        [SerializeField]
        private PlayerChecker _playerChecker;

        /// <summary>
        /// Separate checker so the ads area can react apart from the main buy area.
        /// </summary>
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
        /// Time point or countdown gating the first buy after building completes.
        /// </summary>
        private float _timeToStartBuyBuff;

        private RobotBuildingAsset RobotBuildingAsset => _robotBuildingAsset;

        public bool GetIsUnlocked { get; }

        protected override void OnInit()
        {
        }

        /// <summary>
        /// Starts the buy delay only after construction finishes.
        /// </summary>
        protected override void OnBuildingComplete()
        {
        }

        private void Update()
        {
        }

        /// <summary>
        /// Buying stays blocked until the post-build delay has passed.
        /// </summary>
        private bool CanStartBuyBuff()
        {
            return default;
        }

        private void OnPlayerEnter()
        {
        }

        protected override void Clear()
        {
        }
    }
}
