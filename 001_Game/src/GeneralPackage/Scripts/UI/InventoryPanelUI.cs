using GeneralPackage.Scripts.Common.Extensions;
using GeneralPackage.Scripts.Inventory;
using MapManagerPackage.Scripts.Conditions;
using UnityEngine;
using UnityEngine.UI;

namespace GeneralPackage.Scripts.UI
{
    /// <summary>
    /// Shows the inventory count of one item.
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
            // OnDestroy removes this handler.
            InventoryManager.OnInventoryChanged += OnInventoryChanged;
            // Initial draw; the count argument is not used.
            OnInventoryChanged(_itemAsset.Id, 0);
        }

        private void OnInventoryChanged(string itemId, double count)
        {
            // Redraws on every change, whichever item changed.
            UpdateView();
        }

        private void UpdateView()
        {
            // Reads the count fresh from the inventory instead of using the event value.
            var count = InventoryManager.GetItemCount(_itemAsset.Id);
            SetText($"{count.GetCurrencyValue()}");
        }
        
        private void OnConditionUpdated()
        {
            UpdateView();
        }

        private void OnDestroy()
        {
            InventoryManager.OnInventoryChanged -= OnInventoryChanged;
        }
    }
}
