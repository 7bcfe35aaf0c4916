namespace GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts
{
    /// <summary>
    /// Exposes a building's progress as a float for display or checks.
    /// </summary>
    public interface IGetProgress
    {
        float GetProgress();
    }
}
