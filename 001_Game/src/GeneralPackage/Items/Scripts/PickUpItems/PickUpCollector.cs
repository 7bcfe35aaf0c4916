/*
 * Collects pick-up items that enter its trigger. Entering hands the item this collector, which
 * shows the item's reward in the resource counter and may start the item's move to the pick-up
 * point. Leaving clears the item's collector. When an item arrives, Collect plays the collect
 * effect from the pool at the pick-up point and adds copies of the reward's items to the counter.
 */
using System.Collections.Generic;
using System.Linq;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common.Pool;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.Rewards;
using GeneralPackage.Scripts.UI.ResourceCounter;
using UnityEngine;

namespace GeneralPackage.Items.Scripts.PickUpItems
{
    public class PickUpCollector : MonoBehaviour
    {
        [SerializeField] private Transform _pickUpPoint;
        [SerializeField] private Transform _resourceCounterPoint;
        [SerializeField] private CustomEffectData _collectEffectData;
        
        private ResourceCounter _resourceCounter;

        public Transform PickUpPoint => _pickUpPoint;

        private void Awake()
        {
            // The counter is anchored at its own point, separate from the pick-up point items fly
            // to.
            _resourceCounter = new ResourceCounter(_resourceCounterPoint);
        }

        private void OnTriggerEnter(Collider other)
        {
            // TryGetComponent looks only at the collider's own object. A pick-up component on a
            // parent is not found, and that collider is ignored.
            if (other.TryGetComponent(out AbstractPickUpItem item) == false)
            {
                return;
            }
            
            item.SetCollector(this);
        }

        private void OnTriggerExit(Collider other)
        {
            if (other.TryGetComponent(out AbstractPickUpItem item) == false)
            {
                return;
            }
            
            item.ClearCollector(this);
        }

        public void Collect(RewardData rewardData)
        {
            // The effect plays even for a reward whose item list is null or empty.
            ShowCollectEffect();

            if (TryGetItems(rewardData, out List<ItemInstance> items) == false)
            {
                return;
            }
            
            UpdateResourceCounter(items);
        }
        
        public void UpdateView(List<ItemInstance> items)
        {
            // A reward without items, such as a buff, shows nothing.
            if (items == null)
                return;

            // Works on copies so the caller's item list and instances are left unchanged.
            items = items.Select(item => item.Copy()).ToList();
            UpdateResourceCounter(items);
        }
        
        public void ShowCollectEffect()
        {
            PoolController.Instance.CreateEffectByPosition(_pickUpPoint.position, _collectEffectData);
        }
        
        private bool TryGetItems(RewardData rewardData, out List<ItemInstance> items)
        {
            items = null;

            // Null and empty lists both return false, so such a reward leaves the counter
            // unchanged.
            if (rewardData.Items == null || rewardData.Items.Count == 0)
            {
                return false;
            }
            
            // Copies, so the counter does not change the reward's own items.
            items = rewardData.Items.Select(item => item.Copy()).ToList();
            return true;
        }
        
        private void UpdateResourceCounter(List<ItemInstance> items)
        {
            _resourceCounter.Collect.Increase(items);
        }
    }
}
