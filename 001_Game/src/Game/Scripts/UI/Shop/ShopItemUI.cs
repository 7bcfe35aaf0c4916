/*
 * Shop card for one purchase asset that also runs in edit mode. Setup stores the product and wires
 * the button to raise OnClick with the product and this card. UpdateView chooses among the
 * purchased, locked and priced views, and Show applies the icon, the unlock colors and the chest
 * reward cells. With UpdateInEditor set, Show and UpdateView call each other once, and
 * _isUpdatingView stops that after one round. All text and image colors go through
 * ChangeAllColors, which skips any reference that is not assigned.
 */
using Game.Scripts.Buildings;
using GeneralPackage.Scripts.Common.Purchases;
using MapManagerPackage.Scripts.Conditions;
using System;
using System.Collections.Generic;
using GeneralPackage.Scripts.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Scripts.UI.Shop
{
    [RequireComponent(typeof(Button))]
    [ExecuteInEditMode]
    public class ShopItemUI : MonoBehaviour
    {
        /// <summary>
        /// When set, each Show also runs UpdateView.
        /// </summary>
        [SerializeField] private bool UpdateInEditor;
        /// <summary>
        /// When set, locked products are hidden instead of showing the lock view.
        /// </summary>
        [SerializeField] private bool HideIfLock;
        /// <summary>
        /// Can be set in the inspector. The two-argument Setup replaces it.
        /// </summary>
        [SerializeField] private PurchaseAsset Product;
        
        [SerializeField, Space] private Image _backImage;
        [SerializeField] private Image _iconImage;
        [SerializeField] private TextMeshProUGUI _titleText;
        [SerializeField] private List<TextMeshProUGUI> _descriptionTexts;
        [SerializeField] private TextMeshProUGUI _priceText;
        [SerializeField] private Image _priceBackgroundImage;
        [SerializeField] private Image _glowImage;
        [SerializeField] private TextMeshProUGUI _goldText;
        
        /// <summary>
        /// DefaultColor is used for unlocked and priced cards. GoldDefaultColor is used only for
        /// the gold text.
        /// </summary>
        [SerializeField] private Color DefaultColor;
        [SerializeField] private Color GoldDefaultColor;

        [SerializeField, Header("Lock View")]
        private Color LockColor;
        [SerializeField] private Color GoldLockColor;
        [SerializeField] private string LockText;
        
        [SerializeField, Header("ShopRewardItemsUI")] 
        private ShopRewardItemsUI _shopRewardItemsUI;
        
        /// <summary>
        /// The click lambda reads Product when the click happens, so a product set by a later Setup
        /// is the one reported.
        /// </summary>
        public Action<PurchaseAsset, ShopItemUI> OnClick;

        /// <summary>
        /// Set only while Show's nested UpdateView call runs.
        /// </summary>
        private bool _isUpdatingView;
        
        public void Setup(Action<PurchaseAsset, ShopItemUI> onClick, PurchaseAsset purchaseAsset)
        {
            this.Product = purchaseAsset;
            Setup(onClick);
        }

        public void Setup(Action<PurchaseAsset, ShopItemUI> onClick)
        {
            OnClick = onClick;
            
            var button = GetComponent<Button>();
            
            // Removes the listeners added from code, so calling Setup again leaves a single click
            // handler.
            button.onClick.RemoveAllListeners();
            
            button.onClick.AddListener(() =>
            {
                OnClick?.Invoke(Product, this);
            });
        }

        public void UpdateView()
        {
            // With no product the card gets the default colors, and Show then deactivates the
            // object.
            if (Product == null)
            {
                ChangeAllColors(DefaultColor, GoldDefaultColor);
                Show();
                return;
            }

            bool isPurchased = Product.IsPurchased;

            // The shop chest package counts as purchased whenever the chest ad cooldown is zero
            // or less.
            if (this.Product.Type == PurchaseAssetType.ShopChest)
            {
                isPurchased = isPurchased || ShopChestManager.CanOpenShopChestForAds(); 
            }
            
            if(isPurchased)
            {
                // Purchased products skip the lock and price checks, and the price text keeps
                // whatever it showed before.
                Show();
                return;
            }

            // A product whose lock condition is not met shows the condition's progress instead
            // of its price, or is hidden when HideIfLock is set.
            if (!Product.LockCondition.IsSafeReady())
                {
                    if (HideIfLock)
                    {
                        Hide();
                        return;
                    }
           
                        ShowLockView();
                        
                        // The lock condition's progress text goes in the price slot. The step is
                        // skipped when no price text is assigned.
                        if (_priceText != null)
                    _priceText.text = Product.LockCondition.GetCurrentProgressText();
            }
            else
            {
                if (_priceText != null)
                {
                    // The localized price and the default colors are applied only when a price
                    // text exists.
                    _priceText.text = Product.LocalizedPrice;
                    ChangeAllColors(DefaultColor, GoldDefaultColor);
                }
            }

            // Show applies the icon and the chest reward cells in this path too.
            Show();
        }

        private void Hide()
        {
            if (gameObject.activeSelf)
                gameObject.SetActive(false);
        }

        /// <summary>
        /// Having no product hides the object. With UpdateInEditor set it updates the view once; the
        /// call back to Show from that UpdateView does not update it again.
        /// </summary>
        public void Show()
        {
            if(Product == null)
            {
                if(gameObject.activeSelf)
                    gameObject.SetActive(false);

                return;
            }
            
            // Only products with no lock condition get the unlock view here. Locked products get
            // their colors from UpdateView.
            if(Product.LockCondition == null)
                ShowUnlockView();
            
            // Chest cards list the reward data of their own product.
            if(Product.Type == PurchaseAssetType.ShopChest)
                _shopRewardItemsUI.TryUpdateCells(Product.RewardDatas);
            
            if(Product.ShopIcon != null && _iconImage != null)
                _iconImage.sprite = Product.ShopIcon;
            
            // The trace is Show, then UpdateView, then Show again. The inner Show sees the flag
            // and skips, and the flag is cleared on return.
            if(UpdateInEditor && !_isUpdatingView)
            {
                _isUpdatingView = true;
                UpdateView();
                _isUpdatingView = false;
            }
        }
        
        private void ShowLockView()
        {
            if (_titleText != null)
                _titleText.alpha = 0.5f;
            
            ChangeAllColors(LockColor, GoldLockColor);
            
            if (_iconImage != null)
            {
                // Color is a struct, so the alpha is changed on a copy and the copy is assigned
                // back.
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
            
            // The icon keeps its RGB and its alpha returns to 1. Because of that, ShowLockView
            // sets the half-transparent icon after calling this method.
            if(_iconImage != null)
                _iconImage.color = new Color(_iconImage.color.r, _iconImage.color.g, _iconImage.color.b, 1);
            
            if(_goldText != null)
                _goldText.color = goldColor;
        }
    }
}
