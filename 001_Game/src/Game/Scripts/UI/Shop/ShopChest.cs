/*
 * Shop chest widget with a cooldown. The saved chest state moves through NotReady, InProgress and
 * Ready, and every status change is saved through SaveManager. Setup loads the state through
 * ShopChestManager, settles its status and subscribes UpdateView to the one-second tick;
 * UpdateView counts down the timer and calls UpdateStatusChest once time runs out. The open button
 * opens a ready chest for free and otherwise goes through a rewarded video. Both paths end in
 * OpenChest, which gives the reward, sets a new expiry from the manager's cooldown and starts the
 * countdown again. _data is the shared state object, and visuals change only while _isVisible is
 * set.
 */
using System;
using System.Collections.Generic;
using GeneralPackage;
using GeneralPackage.Scripts.Ads;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Rewards;
using SaveManagerPackage.Scripts.SaveStates;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Scripts.UI.Shop
{
    public class ShopChest : MonoBehaviour
    {
        [SerializeField] private GameObject _panelReady;
        [SerializeField] private GameObject _panelNotReady;
        /// <summary>
        /// These objects are deactivated after a rewarded video opens the chest, and nothing here
        /// turns them back on.
        /// </summary>
        [SerializeField] private List<GameObject> _hiddenObjectsAfterViewingAds;
        [SerializeField] private Button _openBtn;
        [SerializeField] private TextMeshProUGUI _timer;
        [SerializeField] private ShopRewardItemsUI _shopRewardItemsUI;

        [Header("Ads not ready")] 
        [SerializeField] private ToolTip _toolTipAdsNotReady;
        [SerializeField] private string _adsNotReadyText;
        [SerializeField] private Transform _startAdsNotReadyPoint;
        
        /// <summary>
        /// Set only by UpdateStatusChest: true when it handles a Ready status, false otherwise. The
        /// open button reads it to choose between a free open and an ad.
        /// </summary>
        public bool IsReady { get; private set; }
        
        /// <summary>
        /// Starts false, so nothing visual changes until SetIsVisible(true) is called. The status
        /// still advances while the chest is hidden.
        /// </summary>
        private bool _isVisible;
        private ShopChestState _data;
        
        /// <summary>
        /// OnChestReady fires each time UpdateStatusChest handles a Ready status, including during
        /// Setup when the chest loads as Ready. OnOpenChest fires at the start of OpenChest.
        /// </summary>
        public Action OnChestReady;
        public Action OnOpenChest;

        /// <summary>
        /// Passed as the source in the ads data and in the rewarded-video call.
        /// </summary>
        private string _source;

        public void SetIsVisible(bool isVisible)
        {
            // Redraws at once instead of waiting for the next tick.
            _isVisible = isVisible;
            
            UpdateView();
        }

        /// <summary>
        /// Setup has to be called exactly once before any second ticks, because UpdateView reads
        /// _data, and each call adds another click listener and another per-second subscription.
        /// </summary>
        public void Setup(string source)
        {
            _source = source;
            StatisticController.Instance.EveryOneSecond += UpdateView;
            
            // Load has to run before UpdateStatusChest reads ShopChestManager.State.
            ShopChestManager.Load();
            UpdateStatusChest();
            UpdateView();

            _shopRewardItemsUI.TryUpdateCells(new List<RewardData> { GeneralSettings.Instance.AdsSettings.ShopChestData.RewardData });
            
            _openBtn.onClick.AddListener(() =>
            {
                if (!IsReady)
                {
                    TryOpenChest();
                }
                else
                {
                    OpenChest(true);
                }
            });
        }

        /// <summary>
        /// Runs every second. Once the remaining time reaches zero it hands over to
        /// UpdateStatusChest, which marks the chest Ready.
        /// </summary>
        public void UpdateView()
        {
            // An expiry 90 s ahead gives totalSeconds 90 and the timer shows "01:30". Ready only
            // redraws. NotReady does nothing here because UpdateStatusChest turns it into
            // InProgress.
            switch (_data.Status)
            {
                case ShopChestStatus.Ready:
                    UpdateVisual();
                    return;
                case ShopChestStatus.InProgress:
                    // The cast truncates toward zero, so 0.9 s left counts as 0 and the status
                    // flips just before the exact expiry.
                    var totalSeconds = (int) _data.TimeExpiration.Subtract(TimeUtils.Now)
                        .TotalSeconds;
                    if (totalSeconds <= 0)
                    {
                        UpdateStatusChest();
                    }
                    else
                    {
                        UpdateProgress(totalSeconds);
                        UpdateVisual();
                    }

                    return;
                case ShopChestStatus.NotReady:
                    return;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void UpdateProgress(int timeLeft)
        {
            // A hidden chest skips the timer text, but the countdown and status changes continue.
            if (!_isVisible)
                return;
            
            UpdateTimer(timeLeft);
        }

        private void UpdateVisual()
        {
            if (!_isVisible)
                return;
            
            if(IsReady)
            {
                // The panels are swapped only when the one to show is not active, so a tick does
                // not call SetActive on both panels every second.
                if (!_panelReady.activeInHierarchy)
                {
                    _panelReady.SetActive(true);
                    _panelNotReady.SetActive(false);
                }
            }
            else
            {
                if (!_panelNotReady.activeInHierarchy)
                {
                    _panelReady.SetActive(false);
                    _panelNotReady.SetActive(true);
                }
            }
        }

        private void UpdateTimer(int timeLeft)
        {
            var timeSpan = TimeSpan.FromSeconds(timeLeft);
            // Only the minutes and seconds parts are shown and hours are dropped. For example,
            // 3725 s (1 h 2 m 5 s) shows as "02:05".
            _timer.text = $"{timeSpan.Minutes:00}:{timeSpan.Seconds:00}";
        }

        /// <summary>
        /// itemId and value go to analytics only. When no rewarded video is ready the ads-not-ready
        /// tooltip shows instead.
        /// </summary>
        private void TryOpenChest()
        {
            TryGetAdsAnalytics(out var itemId, out var value);
            
            // In the tooltip path the method returns without counting an ad or changing the chest.
            if (!AdsRewardedLogic.IsRewardedVideoReady)
                {
                    _toolTipAdsNotReady.transform.position = _startAdsNotReadyPoint.position;
                    _toolTipAdsNotReady.gameObject.SetActive(true);
                _toolTipAdsNotReady.Show(_adsNotReadyText, _startAdsNotReadyPoint.position);
                return;
            }

            var placement = GeneralSettings.Instance.AdsSettings.ShopChestData.PlacementName;
            // The ads data is set on the controller first, and then the video starts with
            // OpenChestByAds as its callback.
            AdsController.SetAdsData(new AdsData { Place = placement, Source = _source, ItemId = itemId, Value = value });
            AdsController.Instance.AdsRewardedLogic.ActivateWithRewardedVideo(OpenChestByAds, placement, _source, itemId, value);
        }

        /// <summary>
        /// The first item of the chest reward names the item and its count; a reward without items
        /// logs an error and leaves value at 0.
        /// </summary>
        private void TryGetAdsAnalytics(out string itemId, out double value)
        {
            itemId = null;
            value = 0;
            
            // When RewardData is null, ?. makes items null and the error branch runs.
            var items = GeneralSettings.Instance.AdsSettings.ShopChestData.RewardData?.Items;

            if (items != null && items.Count > 0)
            {
                // For example, a first item with Count 50 gives value 50 and that item's asset id.
                itemId = items[0].ItemAsset.Id;
                value = items[0].Count;
                        }
                        else
                        {
                            Debug.LogError($"{GetType().Name}: OpenChestByAds: Please remove this chest from the sequence as it does not contain any rewards.");
                        }
                }

        /// <summary>
        /// Counts the watched ad before the cooldown is computed in OpenChest, so the penalty
        /// already includes this ad.
        /// </summary>
        private void OpenChestByAds()
        {
            ShopChestManager.AddWatchedAds();
            
            foreach(var obj in _hiddenObjectsAfterViewingAds)
            {
                obj.SetActive(false);
            }

            // isFree is false here, so the manager does not reset LastOpenTime.
            OpenChest(false);
        }

        private void OpenChest(bool isFree)
        {
            OnOpenChest?.Invoke();
                
            // _data is normally set by Setup. If it is still null, the manager's state is used
            // instead.
            _data ??= ShopChestManager.State;
            _data.RandomValueForAds = UnityEngine.Random.Range(0f, 1f);

            _data.Status = ShopChestStatus.InProgress;
            
            // The reward comes first because it sets the cooldown. GetTimeLeftCooldownChest then
            // returns that new AdsCooldown. For example, a Cooldown of 300, a PenaltyCooldown of
            // 60 and 2 watched ads give an expiry 420 s ahead, and the timer starts at "07:00".
            ShopChestManager.IssueRewardForOpeningChest(isFree);
            _data.TimeExpiration = TimeUtils.Now.AddSeconds(ShopChestManager.GetTimeLeftCooldownChest());
            
            SaveManager.Save();
            
            // The status is now InProgress with a future expiry, so UpdateStatusChest sets IsReady
            // to false and redraws with the new timer.
            UpdateStatusChest();
        }

        private void UpdateStatusChest()
        {
            _data = ShopChestManager.State;
            // A state that has no status yet is handled as NotReady.
            _data.Status ??= ShopChestStatus.NotReady;

            switch (_data.Status)
            {
                case ShopChestStatus.InProgress:
                    var totalSeconds = (int) _data.TimeExpiration.Subtract(TimeUtils.Now)
                        .TotalSeconds;
                    UpdateProgress(totalSeconds);
                    // Once the time is up, Ready is stored and saved. The single recursive call
                    // then takes the Ready branch, which sets IsReady and raises OnChestReady.
                    if (totalSeconds <= 0)
                    {
                        _data.Status = ShopChestStatus.Ready;
                        SaveManager.Save();
                        UpdateStatusChest();
                        return;
                    }
                     
                    IsReady = false;

                    break;
                case ShopChestStatus.Ready:
                    _data.Status = ShopChestStatus.Ready;
                    SaveManager.Save();
                    IsReady = true;
                    OnChestReady?.Invoke();

                    break;
                case ShopChestStatus.NotReady:
                default:
                    // NotReady moves straight to InProgress without setting a new expiry. The next
                    // check therefore compares against whatever expiry the state already holds.
                    _data.Status = ShopChestStatus.InProgress;
                    SaveManager.Save();
                    IsReady = false;

                    break;
            }
            
            // UpdateView and UpdateStatusChest call each other. An expired InProgress in
            // UpdateView leads here, this method stores Ready, and UpdateView's Ready branch does
            // not call back, which ends the loop.
            UpdateView();
        }

        private void OnDestroy()
        {
            StatisticController.Instance?.EveryOneSecond -= UpdateView;
        }
    }
}
