/*
 * Runs a building's construction site, where the player pays the cost in small parts while
 * standing on it. Init takes the saved site state and the asset, sets up the view and shows the
 * site once its show conditions hold. Each frame first counts down a delay set when the player
 * enters, with progress held at zero. After the delay, a shown, unlocked site with the player
 * present pays through TryPlaceBuilding and a short coroutine that withdraws, commits the
 * remainder and records progress. When nothing is left, the site is marked placed and the game
 * saved; each payment attempt also re-evaluates the ad button.
 */
using System;
using System.Collections;
using BuildingPlaceMechanics.Scripts;
using Game.Scripts;
using GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts;
using GeneralPackage.Scripts;
using GeneralPackage.Scripts.Ads;
using GeneralPackage.Scripts.Coroutine_;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.UI;
using MapManagerPackage.Scripts;
using MapManagerPackage.Scripts.Conditions;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    public class BuildingPlace : ActivateView, IGetProgress
    {
        /// <summary>
        /// Seconds after the player enters before payment starts.
        /// </summary>
        [SerializeField]
        private float _delayTryBuildingAfterShow = 1;

        /// <summary>
        /// Resources paid into the site per second while building.
        /// </summary>
        [SerializeField]
        private float _spendResourcesPerSecond;

        [SerializeField]
        private BuildingPlaceView _buildingPlaceView;
        
        [SerializeField]
        private PlayerChecker _playerChecker;

        [SerializeField]
        private Transform _adsButtonDummy;

        private BuildingPlaceState _state;
        private BuildingAsset _asset;
        
        /// <summary>
        /// Counts down from _delayTryBuildingAfterShow; no payment is made while it is above zero.
        /// </summary>
        private float _timeToTryBuilding;
        /// <summary>
        /// Time gathered since the last payment; it resets whenever an amount is computed.
        /// </summary>
        private float _currentSpendResourcesTime;

        /// <summary>
        /// Remainder after the latest payment.
        /// </summary>
        private ItemInstance _delayedLeftCount;
        
        private ConditionSubscriber _showConditionSubscriber;

        private ItemInstance _previousLeftToBuildItem;

        public Action OnProgressChanged;

        public BuildingAsset Asset => _asset;

        public Transform AdsButtonDummy => _adsButtonDummy;

        /// <summary>
        /// Unpaid share of the cost, 1 at the start and 0 when done; 250 of 1000 left gives 0.25.
        /// </summary>
        public float LeftToBuildNormalValue => (float)(LeftToBuildItem.Count / Asset.Cost.Count);

        public ItemInstance LeftToBuildItem { get; private set; }

        public void Init(BuildingPlaceState state, BuildingAsset asset)
        {
            _state = state;
            _asset = asset;
            // Starts from the saved remainder, so a site resumes where it stopped.
            LeftToBuildItem = state.LeftToBuildItem;

            var cost = Asset.Cost;
            var count = LeftToBuildItem.Count;
            _buildingPlaceView.Init(this, asset.Sprite, cost.ItemAsset, count);
            
            
            // A second init (a placed building priced again) drops the earlier subscriber first.
            _showConditionSubscriber?.Clear();
            _showConditionSubscriber = new ConditionSubscriber(asset.ShowPlaceConditions).AddAction(Show);
            // Conditions already met show the place at once; the subscriber tells of later ones.
            if (_showConditionSubscriber.IsReady)
                Show();

            _playerChecker.Init(null, OnPlayerEnter, OnPlayerExit);
            // Run once here, so the entry delay and the ad button check also apply at init.
            OnPlayerEnter();
        }

        private void OnPlayerEnter()
        {
            _timeToTryBuilding = _delayTryBuildingAfterShow;
            
            TryShowAdsButton();
        }
        
        private void OnPlayerExit()
        {
            // Zero ends the delay; spending stops anyway while the player is away.
            _timeToTryBuilding = 0;
            
            TryShowAdsButton();
        }

        private void Update()
        {
            float deltaTime = Time.deltaTime;
            
            
            if (_timeToTryBuilding > 0)
            {
                _timeToTryBuilding -= deltaTime;
                _timeToTryBuilding = Mathf.Max(0, _timeToTryBuilding);

                // While the delay runs, the saved progress is forced to zero and listeners are
                // told each frame.
                _state.BuildingProgress = 0;
                OnProgressChanged?.Invoke();
            }
            // Pays only while the place is shown, the player stands here and no lock condition holds
            // the place.
            else if (IsShown && _playerChecker.HasPlayer() && _asset.LockPlaceConditions.IsAllCompleted())
            {
                TryPlaceBuilding(deltaTime);
            }
            
            // The show subscriber is updated every frame, whether or not payment ran.
            TryShow();
        }

        private void TryShow()
        {
            _showConditionSubscriber.Update(deltaTime: Time.deltaTime);
        }

        protected override void OnShow()
        {
            // Stores the shown flag that CanShowAdsButton reads.
            _state.IsShowed = IsShown;
        }

        private void TryPlaceBuilding(float deltaTime)
        {
            _currentSpendResourcesTime += deltaTime;
            // Needs at least 0.01 s of gathered time; at 60 fps one frame (about 0.017 s) is
            // enough, so a payment is tried each frame.
            if (_currentSpendResourcesTime < 0.01f || LeftToBuildItem.Count <= 0)
            {
                TryShowAdsButton();
                return;
            }
            
            // With 100 per second and 0.02 s gathered, 2 units are bought, or only 1 if 1 is left.
            // The gathered time resets before the inventory check, so a shortfall does not carry
            // time over.
            double needToBuy = Math.Min(_spendResourcesPerSecond * _currentSpendResourcesTime, LeftToBuildItem.Count);
            _currentSpendResourcesTime = 0;
            
            ItemInstance currentWithdrawInstance = new ItemInstance { ItemAsset = Asset.Cost.ItemAsset, Count = needToBuy };
            if (InventoryManager.HasEnough(currentWithdrawInstance) == false)
            {
                TryShowAdsButton();
                return;
            }
            
            // The payment runs in a coroutine through CoroutineController, with 0.1 s passed as
            // its time.
            CoroutineController.Start(BuyBuildingCoroutine(currentWithdrawInstance, 0.1f));
            TryShowAdsButton();
        }

        private IEnumerator BuyBuildingCoroutine(ItemInstance currentWithdrawInstance, float time)
        {
            // The inventory check is repeated right before the withdrawal.
            if (InventoryManager.HasEnough(currentWithdrawInstance) == false)
            {
                Debug.Log("Try withdraw resources for building but can't");
                yield break;
            }

            InventoryManager.Withdraw(currentWithdrawInstance);
            
            _previousLeftToBuildItem = LeftToBuildItem;
            _delayedLeftCount = LeftToBuildItem - currentWithdrawInstance;
            // The remainder is committed at once, so a payment in the next frame starts from it.
            LeftToBuildItem = _delayedLeftCount;
            _state.LeftToBuildItem = LeftToBuildItem;
            // Progress is 1 minus the unpaid share, snapped to 1 below 1% left; 5 of 1000 left
            // gives 0.005, so progress is 1.
            _state.BuildingProgress = this.LeftToBuildNormalValue < .01f ? 1f : 1 - this.LeftToBuildNormalValue;
            OnProgressChanged?.Invoke();

            float cur = 0;
            // Lasts about one target frame, for example 1/60 s at 60 fps, and at most a little
            // over 0.05 s; a negative target rate skips the loop.
            while (cur < 1f / Application.targetFrameRate)
            {
                if (cur > 0.05f)
                {
                    break;
                }

                double delta = (LeftToBuildItem.Count - _delayedLeftCount.Count);
                _buildingPlaceView.UpdateView(LeftToBuildItem.Count - delta * (cur / time));
                cur += Time.deltaTime;
                yield return null;
            }


            // The view ends on the committed remainder.
            _buildingPlaceView.UpdateView(LeftToBuildItem.Count);

            // Math.Min in TryPlaceBuilding caps the last payment at the remainder, so the count
            // can reach zero here.
            if (LeftToBuildItem.Count == 0)
            {
                _state.IsPlaced = true;
                SaveManager.Save();
                OnProgressChanged?.Invoke();
            }
        }

        private void TryShowAdsButton()
        {
            // The dummy button follows CanShowAdsButton, and the controller is then asked about
            // this site.
            _adsButtonDummy.gameObject.SetActive(CanShowAdsButton());
            AdsBuildingPlaceController.Instance.TryShowAdsButton(this);
        }

        public float GetProgress()
        {
            return _state.BuildingProgress;
        }
        

        public bool CanShowAdsButton()
        {
            // Needs a shown site, the player present and a non-zero cost count.
            return _state.IsShowed && _playerChecker.HasPlayer() && Asset.Cost.Count != 0;
        }

        private void OnDestroy()
        {
            // Destruction drops the show subscriber.
            Clear();
        }

        public void Clear()
        {
            _showConditionSubscriber?.Clear();
        }
    }
}
