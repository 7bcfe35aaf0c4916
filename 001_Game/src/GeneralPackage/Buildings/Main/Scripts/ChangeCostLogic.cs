using System;
using GeneralPackage.Scripts.Inventory;
using MapManagerPackage.Scripts.Conditions;

namespace GeneralPackage.Buildings.Main.Scripts
{
    public class ChangeCostLogic
    {
        private ItemInstance _currentCost;
        private ItemInstance _generalCost;
        
        private ConditionSubscriber _conditionSubscriber;
        
        private IUpdateCost _updateCost;
        
        public Action OnUpdated;

        public ItemInstance CurrentCost => _currentCost;
        
        public void Init(ConditionData conditionData, ItemInstance startCost, ItemInstance generalCost, IUpdateCost updateCost)
        {
            _updateCost = updateCost;
            _generalCost = generalCost;
            
            // The start cost is shown straight away; the general cost replaces it once the
            // condition is met.
            _currentCost = startCost;
            _updateCost.UpdateCost(_currentCost);
            
            // The subscription is kept so it lives as long as this logic; it is never cleared
            // here.
            _conditionSubscriber = new ConditionSubscriber(() => UpdateCost(generalCost), conditionData);
        }

        /// <summary>
        /// Shows the current cost on the view again.
        /// </summary>
        public void Show()
        {
            _updateCost.UpdateCost(_currentCost);
        }

        /// <summary>
        /// A paid price moves on to its next step: the start cost is paid once, the general cost
        /// after it.
        /// </summary>
        public void OnSpendingResource()
        {
            UpdateCost(_generalCost);
        }

        private void UpdateCost(ItemInstance cost)
        {
            _updateCost?.UpdateCost(cost);
            
            // The view is updated before the stored cost changes, so the OnUpdated listeners see
            // the new value.
            _currentCost = cost;
            
            OnUpdated?.Invoke();
        }
    }
}
