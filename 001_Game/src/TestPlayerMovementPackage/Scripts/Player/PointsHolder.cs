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
        
        public Transform GetNextPoint()
        {
            return null;
        }
    }
}
