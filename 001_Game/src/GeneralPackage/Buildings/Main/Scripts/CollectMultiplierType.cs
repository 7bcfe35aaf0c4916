namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Level of the passive income collect multiplier; the value minus one is how many times the
    /// data's CollectMultiplier is added, so One pays the plain amount.
    /// </summary>
    public enum CollectMultiplierType
    {
        One = 1,
        Two = 2,
        Three = 3
    }
}
