namespace SaveManagerPackage.Scripts.SaveStates
{
    /// <summary>
    /// Marks a class as part of the saved game: GameState and every section stored inside it.
    /// </summary>
    public interface ISaveState
    {
    }
}
