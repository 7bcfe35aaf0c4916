namespace GeneralPackage.Scripts.Common.Purchases
{
    /// <summary>
    /// Kind of shop product; the shop chest package is also shown as bought while the chest can
    /// be opened for an ad.
    /// </summary>
    public enum PurchaseAssetType
    {
        Default,
        ShopChest
    }
}
