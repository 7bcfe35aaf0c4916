using System.Linq;
using BuildingPlaceMechanics.Scripts;
using Game.Scripts;
using Game.Scripts.Buffs;
using GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common.ToolTips;
using GeneralPackage.Scripts.Coroutine_;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.UI;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Placed building that sells buffs, with an ad option shown while no buff is active.
    /// </summary>
    public class BuffBuilding : Building<BuffBuildingState>, IGetUnlocked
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

        [SerializeField]
        private string _placement = "buff_button";

        private BuffBuildingAsset _buffBuildingAsset;
        private BuyBuffLogic _buyBuffLogic;
        private ChangeCostLogic _changeCostLogic;
        private StartBaseInfoLogic _startBaseInfoLogic;

        private BuffBuildingAsset BuffBuildingAsset
        {
            get
            {
                return _buffBuildingAsset;
            }
        }

        private float _timeToStartBuyBuff;
        private bool _isBuffReady;

        public bool GetIsUnlocked => State.IsPlaced;
        
        /// <summary>
        /// Runs through the state's OnInit callback, so the asset cast and the logic objects exist
        /// before Update reaches them.
        /// </summary>
        protected override void OnInit()
        {
            _buffBuildingAsset = (BuffBuildingAsset)Asset;
            
            _changeCostLogic = new ChangeCostLogic(_view.ChangeCostView, OnCostUpdated, _view.ScaleUpObject, _playerChecker);
            _buyBuffLogic = new BuyBuffLogic(this, _view.BuyButton);
            _buyBuffLogic.Add(this);
            _startBaseInfoLogic = new StartBaseInfoLogic(_view.StartInfo);

            // The ad checker hides the dummy ad button when the player leaves.
            _adsPlayerChecker.Init(null, OnPlayerEnter, () => _dummyAdsButton.gameObject.SetActive(false));
            _dummyAdsButton.gameObject.SetActive(false);
            
            // These handlers are removed again in Clear, which keeps them from firing on a
            // destroyed building.
            BuffController.Instance.OnBuffAdded += OnBuffAdded;
            BuffController.Instance.OnBuffEnded += OnBuffEnded;
            InventoryManager.OnInventoryChanged += OnInventoryChanged;
        }

        /// <summary>
        /// Also reached from the base OnInit when a saved state is already placed, so this runs on
        /// every load of a placed building.
        /// </summary>
        protected override void OnBuildingComplete()
        {
            base.OnBuildingComplete();
            _playerChecker.Init(null, OnPlayerEnter);
            _timeToStartBuyBuff = _delayStartBuyBuffAfterBuilding;

            // Gives the ad-reward buff item with a freshly generated key each time the building
            // completes.
            InventoryService.Add(StaticName.ADS_REWARD_BUFF_INSTANCE, KeyGenerator.Generate);

            _startBaseInfoLogic.Show(BuffBuildingAsset.IncomePerSecondInstance, KeyGenerator.Generate);
        }

        private void Update()
        {
            if (State.IsPlaced == false)
            {
                return;
            }
            
            float deltaTime = Time.deltaTime;
            _startBaseInfoLogic.Update(deltaTime);
            _buyBuffLogic.Update(deltaTime);
            _changeCostLogic.Update(deltaTime);

            UpdateIsBuffReady();
        }

        private bool CanStartBuyBuff()
        {
            return true;
        }

        /// <summary>
        /// While the delay is counting down, the buff is never flagged ready. After it reaches
        /// zero, the buff is ready only when no buff is active in the state.
        /// </summary>
        private void UpdateIsBuffReady()
        {
            AutoLog.OdinLog(_isBuffReady);
            if (_timeToStartBuyBuff > 0)
            {
                _timeToStartBuyBuff -= Time.deltaTime;
                // Clamping at zero makes the countdown branch end on the next frame.
                _timeToStartBuyBuff = Mathf.Max(0, _timeToStartBuyBuff);
                
                UpdateView();
                return;
            }
            
            _isBuffReady = State.BuffAsset == null;
            
            UpdateView();
        }

        /// <summary>
        /// The buy button and the cost or ad controls are shown in turn: buy while a buff runs,
        /// cost and ads while the buff is ready.
        /// </summary>
        private void UpdateView()
        {
            _view.BuyButton.gameObject.SetActive(_isBuffReady == false);
            _view.StartInfo.Hide(_isBuffReady);
            _view.ChangeCostView.gameObject.SetActive(_isBuffReady);
            
            if (_isBuffReady == false)
            {
                _dummyAdsButton.gameObject.SetActive(false);
                _adsPlayerChecker.Clear();
                
                return;
            }

            // Re-initialised every frame while the buff is ready, so the ad trigger follows the
            // player's current presence.
            _adsPlayerChecker.Init(null, OnPlayerEnter);
        }

        private void OnPlayerEnter()
        {
            _changeCostLogic.Start();
        }

        /// <summary>
        /// Once the cost update finishes, the ad trigger is disarmed and the dummy ad button is
        /// shown.
        /// </summary>
        private void OnCostUpdated()
        {
            _adsPlayerChecker.Clear();
            _dummyAdsButton.gameObject.SetActive(true);
        }

        private void OnBuffAdded(BuffAsset buffAsset)
        {
            UpdateView();
        }
        
        /// <summary>
        /// Restarts the countdown before the next buff can be offered.
        /// </summary>
        private void OnBuffEnded()
        {
            _timeToStartBuyBuff = _buffBuildingAsset.StartBuffTime;
            UpdateView();
        }

        private void OnInventoryChanged(string itemId, double valueChanged)
        {
        }

        protected override void Clear()
        {
            if (_playerChecker != null)
            {
                _playerChecker.Clear();
            }
            
            BuffController.Instance.OnBuffAdded -= OnBuffAdded;
            BuffController.Instance.OnBuffEnded -= OnBuffEnded;
            InventoryManager.OnInventoryChanged -= OnInventoryChanged;
        }
    }
}
