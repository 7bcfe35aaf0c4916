using System;
using GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Progress source that reports what the stored function returns.
    /// </summary>
    public class GetProgressHolder : IGetProgress
    {
        private Func<float> _getProgressFunc;

        public GetProgressHolder(Func<float> getProgressFunc)
        {
            _getProgressFunc = getProgressFunc;
        }

        public float GetProgress()
        {
            return _getProgressFunc();
        }
    }
}
