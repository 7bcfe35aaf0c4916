using System;
using System.Collections.Generic;
using Game.Scripts.Buildings;
using GeneralPackage.Scripts.Common.Purchases;
using GeneralPackage.Scripts.Common.Singleton;
using GeneralPackage.Scripts.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Scripts.UI.Shop
{
    public class ShopUI : Singleton<ShopUI>
    {
        /// <summary>
        /// Window id used to identify this window; changing it breaks any lookup by this string.
        /// </summary>
        private const string WindowUIId    = "shop_ui";
        private const string MainButtonSource  = "main_button";

        [SerializeField] private Button       _closeButton;
        [SerializeField] private ShopChest    _shopChest;
        [SerializeField] private ScrollRect   _scroll;
        [SerializeField] private float        _startYLocalPositionScrollContent;

        /// <summary>
        /// Static, so one subscriber list is shared across the game and outlives any single ShopUI
        /// instance; unsubscribe when done.
        /// </summary>
        public static Action<bool> OnChangeStatusNotification;
        /// <summary>
        /// Static flag read without an instance; keep it in step with the value passed to
        /// OnChangeStatusNotification.
        /// </summary>
        public static bool StatusNotification;

        private List<ShopItemUI> _items = new List<ShopItemUI>();
        private string           _source;

        public void Init()
        {
        }

        private void OnModeUpdated(GameMode mode)
        {
        }

        /// <summary>
        /// Static so callers can open the shop without holding the singleton; source records which
        /// entry point opened it.
        /// </summary>
        public static void Show(string source)
        {
        }

        private static void Hide()
        {
        }

        private void Click(PurchaseAsset obj, ShopItemUI item)
        {
        }


        private void ApplyPurchaseReward(PurchaseAsset purchaseAsset)
        {
            
        }
        
        
        private static void ShowNotification()
        {
            
        }

        private void UpdateStatusNotification()
        {
            
        }

        //UI
        private void Close()
        {
        }

        private void OnDestroy()
        {
        }
    }
}
