using UnityEngine;

namespace GeneralPackage.Scripts.Common
{
    /// <summary>
    /// The three corners of a flat triangle: the cone's origin and its two far points.
    /// </summary>
    public readonly struct TriangleData
    {
        public readonly Vector3 Origin;
        public readonly Vector3 Point1;
        public readonly Vector3 Point2;

        public TriangleData(Vector3 origin, Vector3 point1, Vector3 point2)
        {
            Origin = origin;
            Point1 = point1;
            Point2 = point2;
        }
    }
}
