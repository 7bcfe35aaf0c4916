/*
 * Runs a placed building that sells a timed buff. OnInit casts the asset and builds a cost logic,
 * a buy logic and the view around one shared wait logic, then subscribes to buff and inventory
 * events. OnBuildingComplete arms the player checker and starts a delay. Each frame of a placed
 * building drives the buy logic, which asks CanStartBuyBuff, and then recomputes readiness from
 * the delay and the buff controller. Readiness and affordability drive the view and the ad button,
 * and Clear removes the subscriptions made in OnInit.
 */
using System.Linq;
using BuildingPlaceMechanics.Scripts;
using Game.Scripts;
using Game.Scripts.Buffs;
using GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.ToolTips;
using GeneralPackage.Scripts.Coroutine_;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.UI;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    public class BuffBuilding : Building<BuffBuildingState>, IGetUnlocked
    {
        /// <summary>
        /// Seconds after building completes before readiness is first checked; counted down in
        /// UpdateIsBuffReady.
        /// </summary>
        [SerializeField]
        private float _delayStartBuyBuffAfterBuilding;

        [SerializeField]
        private RobotBuildingView _view;

        [SerializeField]
        private PlayerChecker _playerChecker;

        /// <summary>
        /// Second trigger for the ad offer: entering it shows the cost, leaving it hides the dummy
        /// ad button.
        /// </summary>
        [SerializeField]
        [Header("Ads")]
        private PlayerChecker _adsPlayerChecker;

        [SerializeField]
        private Transform _dummyAdsButton;

        /// <summary>
        /// Handed to the buy logic together with the other ad parts.
        /// </summary>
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

        /// <summary>
        /// Seconds left before readiness is recomputed; at zero, readiness follows the buff
        /// controller each frame.
        /// </summary>
        private float _timeToStartBuyBuff;
        /// <summary>
        /// False until the first delay ends, so a new building offers no buff during that delay.
        /// </summary>
        private bool _isBuffReady;

        public bool GetIsUnlocked => State.IsPlaced;
        
        protected override void OnInit()
        {
            // The explicit cast throws if this building's asset is not a BuffBuildingAsset.
            _buffBuildingAsset = (BuffBuildingAsset)Asset;
            
            // The buff's own prices: its start cost until its condition is met, then its cost.
            var buffAsset = BuffBuildingAsset.BuffAsset;
            _changeCostLogic = new ChangeCostLogic();
            _changeCostLogic.Init(buffAsset.UnlockGeneralCostConditionData, buffAsset.StartCost, buffAsset.Cost, _view);
            _changeCostLogic.OnUpdated += OnCostUpdated;
            _startBaseInfoLogic = new StartBaseInfoLogic();
            _buyBuffLogic = new BuyBuffLogic();
            // The buy logic runs this wait logic and the view reads the same instance.
            var startLogic = new WaitTimeLogic();
            _buyBuffLogic.Init(startLogic, buffAsset, BuffBuildingAsset.StartBuffTime, _playerChecker, this, CanStartBuyBuff,
                _changeCostLogic, _adsPlayerChecker, _dummyAdsButton, _startBaseInfoLogic, Asset.Sprite, _placement);
            // The bar shows the countdown to the next buy.
            _view.Init(startLogic);

            // The dummy ad button starts hidden and is hidden again whenever the player leaves the
            // ad trigger.
            _adsPlayerChecker.Init(null, OnPlayerEnter, () => _dummyAdsButton.gameObject.SetActive(false));
            _dummyAdsButton.gameObject.SetActive(false);
            
            // Singleton and static events; each is removed again in Clear.
            BuffController.Instance.OnBuffAdded += OnBuffAdded;
            BuffController.Instance.OnBuffEnded += OnBuffEnded;
            InventoryManager.OnInventoryChanged += OnInventoryChanged;
        }

        protected override void OnBuildingComplete()
        {
            base.OnBuildingComplete();
            _playerChecker.Init(null, OnPlayerEnter);
            // Starts the first delay; until it reaches zero, _isBuffReady keeps its earlier value.
            _timeToStartBuyBuff = _delayStartBuyBuffAfterBuilding;

            // Passes the count of the per-second income to the info logic.
            _startBaseInfoLogic.UpdateIncomePerSecondItems(BuffBuildingAsset.IncomePerSecondInstance.Count);
        }

        private void Update()
        {
            // Before placement, neither the buy logic nor readiness advances.
            if (State.IsPlaced == false)
            {
                return;
            }
            
            _buyBuffLogic.DoUpdate(Time.deltaTime);

            UpdateIsBuffReady();
        }

        /// <summary>
        /// The player stands at the building, its delay is over and no buff of it is on.
        /// </summary>
        private bool CanStartBuyBuff()
        {
            return _playerChecker.HasPlayer() && _isBuffReady;
        }

        private void UpdateIsBuffReady()
        {
            if (_timeToStartBuyBuff > 0)
            {
                _timeToStartBuyBuff -= Time.deltaTime;
                // Clamped at zero so that the next frame reaches the readiness check.
                _timeToStartBuyBuff = Mathf.Max(0, _timeToStartBuyBuff);
                
                UpdateView();
                // Readiness is not touched during the delay; with a 2 s delay at 60 fps, about 120
                // frames pass before it is checked.
                return;
            }
            
            // Ready exactly when the controller reports no active buff of this building's buff
            // asset.
            _isBuffReady = !BuffController.Instance.HasBuff(BuffBuildingAsset.BuffAsset);
            
            UpdateView();
        }

        /// <summary>
        /// The view shows the buy progress while a buff runs and the cost while the buff is
        /// ready; the ad controls come with the cost.
        /// </summary>
        private void UpdateView()
        {
            // The second argument tells whether the inventory covers the current cost.
            _view.UpdateView(_isBuffReady, InventoryManager.HasEnough(_changeCostLogic.CurrentCost));
            
            if (_isBuffReady == false)
            {
                _dummyAdsButton.gameObject.SetActive(false);
                // While the buff runs, the ad trigger is cleared so that entering it does nothing.
                _adsPlayerChecker.Clear();
                
                return;
            }

            // Re-initialised every frame while the buff is ready, so the ad trigger follows the
            // player's current presence; leaving still hides the dummy ad button.
            _adsPlayerChecker.Init(null, OnPlayerEnter, () => _dummyAdsButton.gameObject.SetActive(false));
        }

        private void OnPlayerEnter()
        {
            // Entering either trigger shows the cost.
            _changeCostLogic.Show();
        }

        /// <summary>
        /// When the cost logic updates, the ad trigger is cleared and the dummy button shown; the
        /// next ready frame sets the trigger up again in UpdateView.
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
        
        private void OnBuffEnded()
        {
            // A finished buff restarts the delay with StartBuffTime, so readiness returns only
            // after that many seconds.
            _timeToStartBuyBuff = _buffBuildingAsset.StartBuffTime;
            UpdateView();
        }

        /// <summary>
        /// Any inventory change can change affordability, so the view is refreshed.
        /// </summary>
        private void OnInventoryChanged(string itemId, double valueChanged)
        {
            UpdateView();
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
            base.Clear();
        }
    }
}
