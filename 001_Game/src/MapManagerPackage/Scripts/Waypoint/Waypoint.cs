using UnityEngine;

namespace MapManagerPackage.Scripts.Waypoint
{
    /// <summary>
    /// A point on the map the tutorial can lead to; the scene sets whether its tutorial arrow is
    /// used.
    /// </summary>
    public class Waypoint : MonoBehaviour
    {
        [SerializeField] private bool _isActiveTutorial = true;

        public bool IsActiveTutorial => _isActiveTutorial;
    }
}
