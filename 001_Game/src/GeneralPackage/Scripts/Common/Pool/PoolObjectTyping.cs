namespace GeneralPackage.Scripts.Common.Pool
{
    /// <summary>
    /// Pooled objects whose prefab is set per type on the PoolController in the scene.
    /// </summary>
    public enum PoolObjectTyping
    {
        FXOnBossDie,
        WorldFlightItem,
        UIFlightItem
    }
}
