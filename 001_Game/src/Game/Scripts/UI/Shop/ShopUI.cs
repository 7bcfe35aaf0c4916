using System;
using System.Collections.Generic;
using AnalyticsPackage.Scripts;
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

        /// <summary>
        /// Called once, while the shop's scene is still hidden: the close button, the items and
        /// the chest are wired, and the shop follows the mode from now on.
        /// </summary>
        public void Init()
        {
            GameModeManager.OnModeUpdated += OnModeUpdated;
            _closeButton.onClick.AddListener(Close);

            _items.AddRange(GetComponentsInChildren<ShopItemUI>(true));
            foreach (var item in _items)
                item.Setup(Click);

            _shopChest.OnChestReady += ShowNotification;
            _shopChest.Setup(WindowUIId);
        }

        private void OnModeUpdated(GameMode mode)
        {
            if (mode == GameMode.Shop)
                Show(MainButtonSource);
            else
                Hide();
        }

        /// <summary>
        /// Static so callers can open the shop without holding the singleton; source records which
        /// entry point opened it.
        /// </summary>
        public static void Show(string source)
        {
            Instance._source = source;
            foreach (var item in Instance._items)
                item.UpdateView();
            Instance._shopChest.SetIsVisible(true);

            ProxyAnalytics.SendShopModeOn();
            ProxyAnalytics.PurchaseOffered(source, WindowUIId);
        }

        /// <summary>
        /// Before the shop was first shown there is nothing to hide. Once it is left, the badge
        /// tells whether the chest is ready.
        /// </summary>
        private static void Hide()
        {
            if (!IsAwake)
                return;

            Instance._shopChest.SetIsVisible(false);
            Instance.UpdateStatusNotification();
        }

        /// <summary>
        /// The shop chest opens by its own button, for an ad or on its timer, and is never bought;
        /// any other product goes to the store, and its reward comes only once it is paid.
        /// </summary>
        private void Click(PurchaseAsset purchaseAsset, ShopItemUI item)
        {
            if (purchaseAsset.Type == PurchaseAssetType.ShopChest)
                return;

            PurchaseManager.TryBuyProduct(purchaseAsset, ApplyPurchaseReward, _source, WindowUIId);
        }


        private void ApplyPurchaseReward(PurchaseAsset purchaseAsset)
        {
            PurchaseManager.ApplyPurchaseReward(purchaseAsset);

            foreach (var item in _items)
                item.UpdateView();
        }
        
        
        /// <summary>
        /// The shop button's badge: a ready chest waits in the shop.
        /// </summary>
        private static void ShowNotification()
        {
            StatusNotification = true;
            OnChangeStatusNotification?.Invoke(StatusNotification);
        }

        private void UpdateStatusNotification()
        {
            StatusNotification = _shopChest.IsReady;
            OnChangeStatusNotification?.Invoke(StatusNotification);
        }

        //UI
        private void Close()
        {
            GameModeManager.StartPlay();
        }

        private void OnDestroy()
        {
            GameModeManager.OnModeUpdated -= OnModeUpdated;
            _closeButton.onClick.RemoveListener(Close);
            _shopChest.OnChestReady -= ShowNotification;
        }
    }
}
