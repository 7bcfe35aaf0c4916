using System.Collections.Generic;
using Game.Scripts.Buffs;
using Game.Scripts.Buildings;
using GeneralPackage;
using GeneralPackage.Scripts.Common.Singleton;
using GeneralPackage.Scripts.Common.Utils;
using SaveManagerPackage.Scripts.SaveStates;
using UnityEngine;

namespace Game.Scripts.UI
{
    /// <summary>
    /// Singleton panel that lists one purchasable potion row per stored player buff; other code can
    /// watch IsInit or OnInit to know when the rows exist.
    /// </summary>
    public class BuyPotionPanel : Singleton<BuyPotionPanel>
    {
        [SerializeField] private BuyPotionItemUI _prefab;
        [SerializeField] private Transform _parent;
        [SerializeField] private List<PlayerBuffAsset> _buffAssets;

        private List<BuyPotionItemUI> _items = new();
        public System.Action OnInit;

        private bool _isInit;

        public bool IsInit => _isInit;

        /// <summary>
        /// The panel wakes when the bar first opens, and builds its rows then.
        /// </summary>
        private void Awake()
        {
            Init();
        }

        private void Init()
        {
            // Rows are only built for AnyMatch and Tutorial modes; in any other mode the list
            // stays empty, but the event subscriptions are still made. The player is in the
            // tutorial or else in a match.
            var currentMode = SaveManager.GameState.TutorialState.IsTutorial ? GameMode.Tutorial : GameMode.AnyMatch;

            if (currentMode == GameMode.AnyMatch || currentMode == GameMode.Tutorial)
            {
                foreach (var buffAsset in _buffAssets)
                {
                    CreateItem(buffAsset);
                }
            }

            BuffController.Instance.OnBuffAdded += OnBuyPlayerBuff;
            GameModeManager.OnModeUpdated += OnModeUpdated;

            _isInit = true;
        }

        private void CreateItem(PlayerBuffAsset buffAsset)
        {
            // The row is instantiated before the null check, so a null asset still leaves an orphan
            // row under _parent that is not tracked in _items.
            var item = Instantiate(_prefab, _parent);

            if (buffAsset == null)
            {
                Debug.LogError("EMPTY PRICES");
                return;
            }
            item.SetContent(buffAsset);

            _items.Add(item);
        }

        private void OnBuyPlayerBuff(BuffAsset buffAsset)
        {
            UpdateView();
        }

        private void UpdateView()
        {
            foreach (var item in _items)
            {
                item.UpdateView();
            }
        }

        private void OnModeUpdated(GameMode mode)
        {
            UpdateView();
        }

        /// <summary>
        /// Redraws every row of the item whose count changed.
        /// </summary>
        private void UpdatePrices(string itemId, double count)
        {
            foreach (var item in _items)
            {
                // Every row whose asset id matches is updated, so duplicate ids each receive the
                // same count.
                if (item.BuffAsset.Id != itemId)
                {
                    continue;
                }

                item.UpdateView();
            }
        }

        /// <summary>
        /// Unsubscribing here stops the static game events from keeping a destroyed panel alive and
        /// calling into it.
        /// </summary>
        private void OnDestroy()
        {
            BuffController.Instance.OnBuffAdded -= OnBuyPlayerBuff;
            GameModeManager.OnModeUpdated -= OnModeUpdated;
        }
    }
}
