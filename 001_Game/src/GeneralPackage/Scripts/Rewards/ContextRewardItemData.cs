using GeneralPackage.Scripts.Inventory;

namespace GeneralPackage.Scripts.Rewards
{
    /// <summary>
    /// Context of an item reward: besides who receives it, the magnet item granted for a while
    /// with it, if any.
    /// </summary>
    public class ContextRewardItemData : ContextRewardData
    {
        public ItemInstance TemporalMagnetItem;
    }
}
