using System;
using GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Progress source that always reports zero, whatever the stored function holds.
    /// </summary>
    public class GetProgressHolder : IGetProgress
    {
        private Func<float> _getProgressFunc;

        /// <summary>
        /// Always returns 0, so a bar driven by it stays empty.
        /// </summary>
        public float GetProgress()
        {
            return 0;
        }
    }
}
