
/*
 * Serializable pair of an item asset and a count, with text forms for display and a check against
 * the live inventory.
 */
namespace GeneralPackage.Scripts.Inventory
{
    [System.Serializable]
    public class ItemInstance
    {
        public ItemAsset ItemAsset;
        public double Count;

        /// <summary>
        /// The same item with the right count taken away.
        /// </summary>
        public static ItemInstance operator -(ItemInstance left, ItemInstance right)
        {
            // Only the counts are subtracted, and the result keeps the left asset without
            // comparing it with the right one: 5 minus 2 gives 3.
            return new ItemInstance { ItemAsset = left.ItemAsset, Count = left.Count - right.Count };
        }

        public override string ToString()
        {
            return $"{ItemAsset.Id} = {Count}";
        }

        public string ToStringWithIcon()
        {
            // Without a sprite name it falls back to the plain "Id = Count" form.
            if (string.IsNullOrEmpty(ItemAsset.TextSpriteName))
            {
                return ToString();
            }
            
            var result = $"<sprite name=\"{ItemAsset.TextSpriteName}\"> {Count}";
            return result;
        }

        /// <summary>
        /// Whether the inventory holds at least count of this item.
        /// </summary>
        public bool CanWithdraw(double count)
        {
            return InventoryManager.HasEnough(ItemAsset.Id, count);
        }

        public ItemInstance Copy()
        {
            // The copy shares the same ItemAsset reference; only Count is separate.
            var newItem = new ItemInstance();
            newItem.ItemAsset = ItemAsset;
            newItem.Count = Count;
            return newItem;
        }
    }
}
