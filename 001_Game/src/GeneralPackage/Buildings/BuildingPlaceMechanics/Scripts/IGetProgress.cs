namespace GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts
{
    /// <summary>
    /// Exposes a building's progress as a float for display or checks.
    /// </summary>
    public interface IGetProgress
    {
        float GetProgress();

        /// <summary>
        /// The progress in percent: 0.25 gives 25.
        /// </summary>
        float GetPercentProgress() => GetProgress() * 100;
    }
}
