using Game.Scripts.Buildings;
using Game.Scripts.Buildings.EInstruments.OnlyWave.HallEInstrument;
using Game.Scripts.Common;
using Game.Scripts.Effects;
using Game.Scripts.Registry;
using GeneralPackage.Scripts.Common.Purchases;
using GeneralPackage.Scripts.Event;
using GeneralPackage.Scripts.Helpers;
using SaveManagerPackage.Scripts.Request;
using System;
using System.Collections.Generic;
using GeneralPackage.Scripts.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Scripts.UI.Shop
{
    /// <summary>
    /// Runs in edit mode, so every member it reaches has to work without play-mode services.
    /// </summary>
    [RequireComponent(typeof(Button))]
    [ExecuteInEditMode]
    public class ShopItemUI : MonoBehaviour
    {
        [SerializeField] private bool UpdateInEditor;
        [SerializeField] private bool HideIfLock;
        [SerializeField] private PurchaseAsset Product;
        
        [SerializeField, Space] private Image _backImage;
        [SerializeField] private Image _iconImage;
        [SerializeField] private TextMeshProUGUI _titleText;
        [SerializeField] private List<TextMeshProUGUI> _descriptionTexts;
        [SerializeField] private TextMeshProUGUI _priceText;
        [SerializeField] private Image _priceBackgroundImage;
        [SerializeField] private Image _glowImage;
        [SerializeField] private TextMeshProUGUI _goldText;
        
        [SerializeField] private Color DefaultColor;
        [SerializeField] private Color GoldDefaultColor;

        [SerializeField, Header("Lock View")]
        private Color LockColor;
        [SerializeField] private Color GoldLockColor;
        [SerializeField] private string LockText;
        
        [SerializeField, Header("ShopRewardItemsUI")] 
        private ShopRewardItemsUI _shopRewardItemsUI;
        
        public Action<PurchaseAsset, ShopItemUI> OnClick;
        
        public void Setup(Action<PurchaseAsset, ShopItemUI> onClick, PurchaseAsset purchaseAsset)
        {
            this.Product = purchaseAsset;
            Setup(onClick);
        }

        public void Setup(Action<PurchaseAsset, ShopItemUI> onClick)
        {
            OnClick = onClick;
            
            var button = GetComponent<Button>();
            
            button.onClick.RemoveAllListeners();
            
            button.onClick.AddListener(() =>
            {
                OnClick?.Invoke(Product, this);
            });
        }

        public void UpdateView()
        {
            if (Product == null)
            {
                ChangeAllColors(DefaultColor, GoldDefaultColor);
                Show();
                return;
            }

            bool isPurchased = Product.IsPurchased;

            // This package type counts as purchased whenever the chest ad cooldown is zero or
            // less.
            if (this.Product.Type == PurchaseAssetType.multiple_strategy3dpackage_044)
            {
                isPurchased = isPurchased || ShopChestManager.CanOpenShopChestForAds(); 
            }
            
            if(isPurchased)
            {
                Show();
                return;
            }

            if (!Product.IsFreePurchasesAvailable)
            {
                if (Product.LockInfo.lockType == LockType.Time)
                {
                    if (HideIfLock)
                    {
                        Hide();
                        return;
                    }
           
                    var last = Purchases.PurchaseService.GetLastFreePurchaseTime(Product);
                    var lockedTime = Product.LockInfo.time;
                    int timeLeft;

                    // ResultCode 1 is handled as having no recorded free purchase, so the item is
                    // unlocked.
                    if (last.ResultCode == 1)
                        timeLeft = 0;
                    else
                    {
                        var passedTimeFromLast = (int) (DateTime.UtcNow - last.Value).TotalSeconds;
                        // Clamped at zero; a free purchase made 500 seconds ago against a
                        // 300-second lock leaves 0.
                        timeLeft = Mathf.Max(lockedTime - passedTimeFromLast, 0);
                    }

                    if (timeLeft > 0)
                        ChangeAllColors(LockColor, GoldLockColor);
                    else
                    {
                        // This text is replaced straight away by the Bonus or time text below.
                        if (_priceText != null)
                            _priceText.text = Product.IsLockable ? LockText : Product.Price.ToString();

                        ChangeAllColors(DefaultColor, GoldDefaultColor);
                    }

                    var txt = timeLeft == 0 ? "Bonus" : TimeSpan.FromSeconds(timeLeft).PrintTime();
                    
                    if (_priceText != null)
                        _priceText.text = txt;
                }
                else if (Product.LockInfo.lockType == LockType.Level)
                {
                    if (HideIfLock)
                    {
                        Hide();
                        return;
                    }
                    
                    var lockedWave = Product.LockInfo.level;

                    int waveNumber = GameState.WaveState.WaveNumber;
                    // Counts waves left rather than seconds, despite its name; lock wave 5 at wave
                    // 3 gives 2.
                    var timeLeft = Utils.Max(lockedWave - waveNumber, 0);
                    
                    if (timeLeft > 0)
                        ChangeAllColors(LockColor, GoldLockColor);
                    else
                    {
                        if (_priceText != null)
                            _priceText.text = Product.IsLockable ? LockText : Product.Price.ToString();

                        ChangeAllColors(DefaultColor, GoldDefaultColor);
                    }
                    
                    var txt = timeLeft == 0 ? "Bonus" : $"Wave {Utils.Round(Product.LockInfo.level)}";
                    
                    if (_priceText != null)
                        _priceText.text = txt;
                }
                else if(Product.LockInfo.lockType == LockType.Level_And_Time)
                {
                    if (HideIfLock)
                    {
                        Hide();
                        return;
                    }
                    
                    var lockedWave = Product.LockInfo.level;
             
                    var wave = Registry.Registry.Wave;
                    var waveNumber = GameState.WaveState.WaveNumber;
   
                    // Both conditions are needed: the required wave has been reached and the
                    // current wave's timer has finished.
                    if (waveNumber < lockedWave || !wave.CurrentWave.Timer.IsReached)
                    {
                        ShowLockView();
                        
                        if (_priceText != null)
                        {
                            var timeLeft = Utils.Max(lockedWave - waveNumber, 0);

                            if (timeLeft <= 0)
                            {
                                // When the wave count has been reached, lockedWave minus
                                // waveNumber is zero or less, so the shown time is the timer
                                // value, reduced by any waves past the lock.
                                int value = (int)(lockedWave - waveNumber + wave.CurrentWave.Timer.Value);
                                value = Utils.Max(value, 0);
                                TimeSpan span = TimeSpan.FromSeconds(value);

                                _priceText.text = span.PrintTime();
                            }
                            else
                                _priceText.text = $"Wave {Utils.Round(Product.LockInfo.level)}";
                        }
                    }
                    else
                        ShowUnlockView();
                }
            }
            else
            {
                if (_priceText != null)
                {
                    _priceText.text = Product.IsLockable ? "Free" : Product.Price.ToString();
                    ChangeAllColors(DefaultColor, GoldDefaultColor);
                }
            }

            Show();
        }

        /// <summary>
        /// Having no product hides the object. Calling UpdateView when UpdateInEditor is set
        /// creates a loop with UpdateView, which calls Show again.
        /// </summary>
        public void Show()
        {
            if(Product == null)
            {
                if(gameObject.activeSelf)
                    gameObject.SetActive(false);

                return;
            }
            
            if(Product.LockInfo.lockType == LockType.None)
                ShowUnlockView();
            
            if(Product.Type == PurchaseAssetType.multiple_strategy3dpackage_044)
                _shopRewardItemsUI.Setup();
            
            if(Product.Icon != null && _iconImage != null)
                _iconImage.sprite = Product.Icon;
            
            // The building's shop sprite takes priority over the generic icon when both are set.
            var instrument = Product as BuildingConfig;
            if (instrument != null && instrument.ShopSprite != null && _iconImage != null)
                _iconImage.sprite = instrument.ShopSprite;
            
            if(Product.MaterialIcon != null && _iconImage != null)
                _iconImage.material = Product.MaterialIcon;
            
            if(UpdateInEditor)
                UpdateView();
        }
        
        private void ShowLockView()
        {
            if (_titleText != null)
                _titleText.alpha = 0.5f;
            
            ChangeAllColors(LockColor, GoldLockColor);
            
            if (_iconImage != null)
            {
                var iconColor = _iconImage.color;
                iconColor.a = 0.5f;
                _iconImage.color = iconColor;
            }
            
            if (_glowImage != null)
                _glowImage.enabled = false;
        }
        
        private void ShowUnlockView()
        {
            if (_titleText != null)
                _titleText.alpha = 1f;
            
            ChangeAllColors(DefaultColor, GoldDefaultColor);
            
            if (_iconImage != null)
            {
                var iconColor = _iconImage.color;
                iconColor.a = 1f;
                _iconImage.color = iconColor;
            }
            
            if (_glowImage != null)
                _glowImage.enabled = true;
        }
        
        private void ChangeAllColors(Color color, Color goldColor)
        {
            if(_priceBackgroundImage != null)
                _priceBackgroundImage.color = color;
            
            if(_priceText != null)
                _priceText.color = color;
            
            if(_titleText != null)
                _titleText.color = color;
            
            foreach(var descriptionText in _descriptionTexts)
            {
                if(descriptionText != null)
                    descriptionText.color = color;
            }
            
            if(_backImage != null)
                _backImage.color = color;
            
            // Resets the icon alpha to 1, which cancels the 0.5 alpha that ShowLockView set just
            // before it.
            if(_iconImage != null)
                _iconImage.color = new Color(_iconImage.color.r, _iconImage.color.g, _iconImage.color.b, 1);
            
            if(_goldText != null)
                _goldText.color = goldColor;
        }
    }
}
