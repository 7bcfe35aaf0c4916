/*
 * Spawns a pick-up item from a prefab at the given position and rotation, and inits it with the
 * given reward right away.
 */
using GeneralPackage.Scripts.Rewards;
using UnityEngine;

namespace GeneralPackage.Items.Scripts.PickUpItems
{
    public static class PickUpItemFactory
    {
        public static AbstractPickUpItem CreateItem(AbstractPickUpItem prefab, Vector3 position, Quaternion rotation, RewardData rewardData)
        {
            var item = Object.Instantiate(prefab, position, rotation);
            item.TryInit(rewardData);
            return item;
        }
    }
}
