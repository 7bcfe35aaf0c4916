namespace Conditions
{
    /// <summary>
    /// Kind of a condition; its name in upper case is part of the condition's localization key.
    /// </summary>
    public enum TypeCondition
    {
        ReachedCoinCount,
        ReachedGemCount,
        ReachedShootGunCount,
        ReachedSpawnedBallCountUsingPistolMachine,
        GetInventoryForAdsOnly,
        ReachedDeathCount
    }
}
