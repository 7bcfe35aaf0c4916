namespace Tutorial
{
    /// <summary>
    /// Explicit values keep stored or compared numbers stable.
    /// </summary>
    public enum TutorialHandType
    {
        None = 0,
        BuyCloneSpawnBuilding = 1,
    }
}
