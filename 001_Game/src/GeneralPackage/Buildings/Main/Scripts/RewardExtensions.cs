namespace GeneralPackage.Buildings.Main.Scripts
{
    using GeneralPackage.Items.Scripts;
    using GeneralPackage.Scripts.Inventory;
    using GeneralPackage.Scripts.Rewards;

    /// <summary>
    /// Helpers for building and reading item-giving rewards.
    /// </summary>
    public static class RewardExtensions
    {
        public static GiveItemsRewardData CreateGiveItemsRewardData(ItemInstance giveItem)
        {
            return null;
        }

        /// <summary>
        /// The canZero flag decides whether an item amount of zero still passes.
        /// </summary>
        public static bool Validate(this ItemInstance itemInstance, bool canZero)
        {
            return default;
        }

        /// <summary>
        /// Try pattern: result is null whenever the method returns false.
        /// </summary>
        public static bool TryGetGiveItemsRewardData(this RewardData data, out GiveItemsRewardData result)
        {
            result = null;
            return default;
        }
    }
}
