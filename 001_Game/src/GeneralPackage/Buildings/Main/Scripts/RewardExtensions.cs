/*
 * Helpers for item rewards: wrapping one item into a give-items reward, checking that an item has
 * an asset and a valid count, and testing whether reward data is give-items data.
 */
namespace GeneralPackage.Buildings.Main.Scripts
{
    using System.Collections.Generic;
    using GeneralPackage.Items.Scripts;
    using GeneralPackage.Scripts.Inventory;
    using GeneralPackage.Scripts.Rewards;

    public static class RewardExtensions
    {
        public static GiveItemsRewardData CreateGiveItemsRewardData(ItemInstance giveItem)
        {
            var data = new GiveItemsRewardData();
            data.InitItems(new List<ItemInstance> { giveItem });
            return data;
        }

        public static bool Validate(this ItemInstance itemInstance, bool canZero)
        {
            if (itemInstance == null || itemInstance.ItemAsset == null)
                return false;

            // With canZero a count of 0 passes; without it, 0 fails, and negative counts fail
            // either way.
            return canZero ? itemInstance.Count >= 0 : itemInstance.Count > 0;
        }

        public static bool TryGetGiveItemsRewardData(this RewardData data, out GiveItemsRewardData result)
        {
            result = null;

            if (data is GiveItemsRewardData giveItemsRewardData)
                result = giveItemsRewardData;

            // The result stays null when the type does not match, and a null data fails the is
            // test too, so a null check serves as the return.
            return result != null;
        }
    }
}
