using System;
using System.Collections.Generic;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Event;
using SaveManagerPackage.Scripts.Request;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Scripts.UI.Shop
{
    /// <summary>
    /// Shop chest that cycles NotReady, then InProgress until TimeExpiration, then Ready. Opening
    /// it, either free or through a rewarded ad, starts a new cooldown.
    /// </summary>
    public class ShopChest : MonoBehaviour
    {
        [SerializeField] private GameObject _panelReady;
        [SerializeField] private GameObject _panelNotReady;
        [SerializeField] private List<GameObject> _hiddenObjectsAfterViewingAds;
        [SerializeField] private Button _openBtn;
        [SerializeField] private TextMeshProUGUI _timer;
        [SerializeField] private ShopRewardItemsUI _shopRewardItemsUI;

        [Header("Ads not ready")] 
        [SerializeField] private ToolTip _toolTipAdsNotReady;
        [SerializeField] private string _adsNotReadyText;
        [SerializeField] private Transform _startAdsNotReadyPoint;
        
        public bool IsReady { get; private set; }
        
        private bool _isVisible;
        private ShopChestData _data;
        
        public Action OnChestReady;
        public Action OnOpenChest;

        private string _source;

        public void SetIsVisible(bool b)
        {
            _isVisible = b;
            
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
            
            ShopChestManager.Load();
            UpdateStatusChest();
            UpdateView();

            _shopRewardItemsUI.Setup();
            
            // When the chest is not ready the click asks for a rewarded ad, and when it is ready
            // the click opens it for free.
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
            var status = _data.Status;

            switch (status)
            {
                case ShopChestStatus.Ready:
                    UpdateVisual();
                    return;
                case ShopChestStatus.InProgress:
                    // Remaining seconds are truncated to whole seconds and may be negative after
                    // expiry.
                    var totalSeconds = (int) _data.TimeExpiration.Subtract(DateTimeOffset.UtcNow)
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

        /// <summary>
        /// Shows only minutes and seconds, so any whole hours are dropped; 3725 seconds displays as
        /// 02:05.
        /// </summary>
        private void UpdateTimer(int timeLeft)
        {
            var timeSpan = TimeSpan.FromSeconds(timeLeft);
            _timer.text = $"{$"{timeSpan.Minutes:00}"}:{$"{timeSpan.Seconds:00}"}";
        }

        /// <summary>
        /// itemId and value go to analytics only. Both are read again in the not-available callback
        /// because the reward data may have changed by then.
        /// </summary>
        private void TryOpenChest()
        {
            string itemId = null;
            double value = 0;
            
            TryGetAdsAnalytics(out itemId, out value);
            
            AnalyticsServices.NetworkServices.LogAdsTryToWatch(AnalyticsFormatterServices.AdsSource.ChestButton,
                AnalyticsFormatterServices.AdsFormat.Rewarded, AnalyticsServices.AnalyticModule.AdLocation,  itemId, value);
            
            NetworkServices.LevelPlayAdsServices.TryShow(eventCodeRewarded: AnalyticsFormatterServices.EventCode.ChestRewarded,
                className: _source+": "+ $"{GetType().Name}{nameof(TryOpenChest)}",
                onCompleted: OpenChestByAds, onNotAvailable:() =>
                {
                    TryGetAdsAnalytics(out itemId, out value);
                    
                    AnalyticsServices.NetworkServices.LogAdsNotAvailable(AnalyticsFormatterServices.AdsSource.ChestButton,
                        AnalyticsFormatterServices.AdsFormat.Rewarded, AnalyticsServices.AnalyticModule.AdLocation,  itemId, value);
                    
                    _toolTipAdsNotReady.transform.position = _startAdsNotReadyPoint.position;
                    _toolTipAdsNotReady.gameObject.SetActive(true);
                    _toolTipAdsNotReady.Setup(_adsNotReadyText);
                }, eventCodeShown: AnalyticsFormatterServices.EventCode.ChestShown);
        }

        /// <summary>
        /// Gain rewards override the item id from the dynamic items when both exist. An empty gain
        /// list logs an error and leaves value at 0.
        /// </summary>
        private void TryGetAdsAnalytics(out string itemId, out double value)
        {
            itemId = null;
            value = 0;
            
            if (_shopRewardItemsUI.Data != null)
            {
                if (_shopRewardItemsUI.Data.AdInfo != null)
                {
                    if (_shopRewardItemsUI.Data.AdInfo.DynamicItemsForAds != null)
                        if (_shopRewardItemsUI.Data.AdInfo.DynamicItemsForAds.Length > 0)
                        {
                            itemId = _shopRewardItemsUI.Data.AdInfo.DynamicItemsForAds[0].RewardItemConfig.Name;
                        }
                    
                    if(_shopRewardItemsUI.Data.AdInfo.GainForAds != null)
                        if (_shopRewardItemsUI.Data.AdInfo.GainForAds.Length > 0)
                        {
                            itemId =_shopRewardItemsUI.Data.AdInfo.GainForAds[0].Item.Name;
                            value = _shopRewardItemsUI.Data.AdInfo.GainForAds[0].Value;
                        }
                        else
                        {
                            Debug.LogError($"{GetType().Name}: OpenChestByAds: Please remove this chest from the sequence as it does not contain any rewards.");
                        }
                }
            }
        }

        /// <summary>
        /// Increments the watched-ads counter before the cooldown is computed in OpenChest, so the
        /// penalty already includes this ad.
        /// </summary>
        private void OpenChestByAds()
        {
            TryGetAdsAnalytics(out var itemId, out var value);
            
            AnalyticsServices.NetworkServices.LogAdsWatched(AnalyticsFormatterServices.AdsSource.ChestButton,
                AnalyticsFormatterServices.AdsFormat.Rewarded, AnalyticsServices.AnalyticModule.AdLocation,  itemId, value);

            // DurationForAds is in minutes. When it is missing the saved duration is zero.
            TimeSpan? duration = null;
            
            if(_shopRewardItemsUI.Data != null)
            {
                if(_shopRewardItemsUI.Data.DurationForAds != null)
                    duration = TimeSpan.FromMinutes(_shopRewardItemsUI.Data.DurationForAds.Value);
            }

            var shopChestWatchedAdsCount = SaveServices.DataProcessingService.GetOrAdd(ShopChestData.SaveKey_Watched, () =>
            {
                return 0;
            });
                
            SaveServices.DataProcessingService.Set(ShopChestData.SaveKey_Watched, ++shopChestWatchedAdsCount);
            
            var data1 = new LastTimeSeenAdsData
            {
                LastTimeWatchedShopChestAds = DateTime.UtcNow,
                DurationForShown = duration ?? TimeSpan.Zero,
                ShopChestWatchedAds =
                    SaveServices.DataProcessingService.Get<int>(ShopChestData.SaveKey_Watched)
            };

            SaveServices.DataProcessingService.Set(LastTimeSeenAdsData.SaveKey, data1);
            
            foreach(var obj in _hiddenObjectsAfterViewingAds)
            {
                NetworkServices.AdsManager.Instance.HideAdsButton(obj);
            }

            OpenChest(false);
        }

        /// <summary>
        /// A new cooldown starts every time the chest opens. The expiry is set after the reward so
        /// that it uses the cooldown that IssueRewardForOpeningChest has just saved.
        /// </summary>
        private void OpenChest(bool isFree)
        {
            OnOpenChest?.Invoke();
                
            _data ??= new ShopChestData();
            _data.RandomValueForAds = UnityEngine.Random.Range(0f, 1f);

            _data.Status = ShopChestStatus.InProgress;
            
            ShopChestManager.IssueRewardForOpeningChest(isFree);
            _data.TimeExpiration = DateTimeOffset.UtcNow.AddSeconds(ShopChestManager.GetTimeLeftCooldownChest());
            
            SaveServices.DataProcessingService.Set(ShopChestData.SaveKey, _data);
            
            UpdateStatusChest();
        }

        /// <summary>
        /// When IsPlayPauseCompleted is set, a chest that is Ready is reset to NotReady and saved,
        /// and nothing else happens.
        /// </summary>
        private void UpdateStatusChest()
        {
            if (NetworkServices.ChestServices.ControlServices.IsPlayPauseCompleted)
            {
                if (IsReady)
                {
                    IsReady = false;
                    
                    _data = new ShopChestData
                    {
                        RandomValueForAds = UnityEngine.Random.Range(0f, 0.8f),
                        Status = ShopChestStatus.NotReady,
                        TimeExpiration = DateTimeOffset.UtcNow
                    };
                
                    SaveServices.DataProcessingService.Set(ShopChestData.SaveKey, _data);
                }
                
                return;
            }
            
            var chestData = SaveServices.DataProcessingService.GetOrAdd(ShopChestData.SaveKey,
                () => new ShopChestData
                {
                    RandomValueForAds = UnityEngine.Random.Range(min: 0f, max: 1f)
                });

            _data = chestData;
            // A status missing from the save counts as NotReady, and NotReady then moves straight
            // into InProgress.
            _data.Status ??= ShopChestStatus.NotReady;

            switch (_data.Status)
            {
                case ShopChestStatus.InProgress:
                    var totalSeconds = (int) _data.TimeExpiration.Subtract(DateTimeOffset.UtcNow)
                        .TotalSeconds;
                    UpdateProgress(totalSeconds);
                    if (totalSeconds <= 0)
                    {
                        _data.Status = ShopChestStatus.Ready;
                        SaveServices.DataProcessingService.Set(ShopChestData.SaveKey, _data);
                        // Calls itself again so that the Ready branch sets IsReady and raises
                        // OnChestReady.
                        UpdateStatusChest();
                        return;
                    }
                     
                    IsReady = false;

                    break;
                case ShopChestStatus.Ready:
                    _data.Status = ShopChestStatus.Ready;
                    SaveServices.DataProcessingService.Set(ShopChestData.SaveKey, _data);
                    IsReady = true;
                    OnChestReady?.Invoke();

                    break;
                case ShopChestStatus.NotReady:
                default:
                    _data.Status = ShopChestStatus.InProgress;
                    SaveServices.DataProcessingService.Set(ShopChestData.SaveKey, _data);
                    IsReady = false;

                    break;
            }
            
            UpdateView();
        }

        private void OnDestroy()
        {
            StatisticController.Instance?.EveryOneSecond -= UpdateView;
        }
    }
}
