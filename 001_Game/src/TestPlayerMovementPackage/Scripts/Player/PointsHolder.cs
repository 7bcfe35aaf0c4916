#region Usings

using System.Collections.Generic;
using UnityEngine;

#endregion

namespace TestPlayerMovementPackage.Scripts.Player
{
    /// <summary>
    /// Serializable so the point list can be set in the inspector.
    /// </summary>
    [System.Serializable]
    public class PointsHolder
    {
        [SerializeField] private List<Transform> _points;

        private int _currentIndex;
        
        /// <summary>
        /// Hands out the points in turn, starting again from the first after the last.
        /// </summary>
        public Transform GetNextPoint()
        {
            var point = _points[_currentIndex];
            _currentIndex = (_currentIndex + 1) % _points.Count;
            return point;
        }
    }
}
