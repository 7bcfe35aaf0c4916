namespace SaveManagerPackage.Scripts.SaveStates
{
    /// <summary>
    /// Stage of the shop chest: not started, counting down to TimeExpiration, or ready to open.
    /// </summary>
    public enum ShopChestStatus
    {
        NotReady,
        InProgress,
        Ready
    }
}
