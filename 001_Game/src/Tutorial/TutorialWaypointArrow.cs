/*
 * Decides, on Awake, whether this waypoint arrow belongs to an active tutorial, then calls Show or
 * Hide. The decision comes from the target's Waypoint component, if it has one. Without a Waypoint
 * the arrow counts as active. Later Show and Hide calls return at once when it is not active.
 */
using MapManagerPackage.Scripts.Waypoint;
using UnityEngine;

namespace Tutorial
{
    public class TutorialWaypointArrow : MonoBehaviour
    {
        [SerializeField] private Transform _target;
        private bool _isActiveTutorial;

        private void Awake()
        {
            if (_target.TryGetComponent(out Waypoint waypoint))
            {
                _isActiveTutorial = waypoint.IsActiveTutorial;
            }
            else
            {
                _isActiveTutorial = true;
            }

            if (_isActiveTutorial)
            {
                Show();
            }
            else
            {
                Hide(false);
            }
        }

        public Transform Target => _target;

        public void Show()
        {
            if (!_isActiveTutorial)
            {
                return;
            }
        }

        public void Hide(bool isRemoveFromController)
        {
            if (!_isActiveTutorial)
            {
                return;
            }
        }
    }
}
