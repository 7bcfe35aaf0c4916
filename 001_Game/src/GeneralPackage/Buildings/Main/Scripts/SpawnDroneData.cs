namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Spawn data of a drone; a subclass supplies its stats the way other spawn data does.
    /// </summary>
    public abstract class SpawnDroneData : SpawnCloneData
    {
    }
}
