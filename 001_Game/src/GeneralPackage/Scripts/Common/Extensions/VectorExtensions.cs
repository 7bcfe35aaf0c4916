using UnityEngine;

namespace GeneralPackage.Scripts.Common.Extensions
{
    public static class VectorExtensions
    {
        /// <summary>
        /// Squared distance, for comparing against a squared radius without a square root.
        /// </summary>
        public static float SqrDistance(this Vector3 from, Vector3 to)
        {
            return (from - to).sqrMagnitude;
        }
    }
}
