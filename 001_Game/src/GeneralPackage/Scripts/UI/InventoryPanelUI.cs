using GeneralPackage.Scripts.Inventory;
using MapManagerPackage.Scripts.Conditions;
using UnityEngine;
using UnityEngine.UI;

namespace GeneralPackage.Scripts.UI
{
    /// <summary>
    /// Shows the inventory count of one item, with a health bonus appended for gem items.
    /// </summary>
    public class InventoryPanelUI : PanelUI
    {
        [SerializeField] private ItemAsset _itemAsset;
        [SerializeField] private bool _withMaxCapacity = false;
        [SerializeField] private Image _icon;
        [SerializeReference] private ConditionData _conditionData;
        private bool _isReady;
        
        public ItemAsset ItemAsset => _itemAsset;
        private void Awake()
        {
            // Needs the inventory system instance in Awake; OnDestroy removes this handler.
            Data.Systems.InventorySystem.Instance.InventoryChanged += OnInventoryChanged;
            // Initial draw; the count argument is not used.
            OnInventoryChanged(_itemAsset.Id, 0);
        }

        private void OnInventoryChanged(string itemId, double count)
        {
            // Skips only when the id differs and the asset is a linked mana asset whose linked id
            // also differs; any other asset redraws on every change.
            if (itemId != _itemAsset.Id && (_itemAsset is LinkedManaItemAsset q && q.LinkedAsset.Id != itemId))
            {
                return;
            }
            
            UpdateView();
        }

        private void UpdateView()
        {
            // Reads the count fresh from the system instead of using the event value.
            var hasEnough = Data.Systems.InventorySystem.Instance.GetItemValue(_itemAsset.Id);
            if (_itemAsset is IGemItem gem)
            {
                // The bonus shown is the one GetHealthValue returns for 1f.
                SetText($"{hasEnough.GetCurrencyValue()} (+{gem.GetHealthValue(1f)}%hp)");
            }
            else
            {
                SetText($"{hasEnough.GetCurrencyValue()}");
            }
        }
        
        private void OnConditionUpdated()
        {
            UpdateView();
        }

        private void OnDestroy()
        {
            Data.Systems.InventorySystem.Instance.InventoryChanged -= OnInventoryChanged;
        }
    }
}
