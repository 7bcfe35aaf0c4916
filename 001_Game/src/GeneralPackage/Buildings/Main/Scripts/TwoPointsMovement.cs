/*
 * Tweens an object between two local points with LeanTween, scaling each move's duration by how
 * much of the path remains. Init supplies the full-path time and easing and must come before
 * ToStart or ToEnd, and each move cancels the running tween first.
 */
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    public class TwoPointsMovement : MonoBehaviour
    {
        #region Serialize Fields

        [SerializeField] private Transform _startPoint;
        [SerializeField] private Transform _endPoint;
        private float _moveTime;
        private AnimationCurve _moveCurve;
        private LTDescr _tween;
        
        #endregion

        #region Public Methods
        
        public void Init(float moveTime, AnimationCurve moveCurve)
        {
            _moveTime = moveTime;
            _moveCurve = moveCurve;
        }

        public void ToStart()
        {
            // Cancelling first stops two tweens from pulling the object at once when the direction
            // flips midway.
            Clear();
            _tween = LeanTween.moveLocal(gameObject, _startPoint.localPosition, GetTime(true)).setEase(_moveCurve);
        }

        public void ToEnd()
        {
            Clear();
            _tween = LeanTween
                .moveLocal(gameObject, _endPoint.localPosition, GetTime(false))
                .setEase(_moveCurve);
            
        }

        #endregion

        #region Private Methods

        private float GetTime(bool toStart)
        {
            var currentPoint = transform.position;

            var toPoint = toStart ? _startPoint.position : _endPoint.position;
            var prevPoint = toStart == true ? _endPoint.position : _startPoint.position;

            // Example: a move time of 2, points 10 apart and the object 4 from the target give 2 ×
            // 4 / 10 = 0.8 seconds.
            return _moveTime * GetTimeFactor(toPoint, currentPoint, prevPoint);
        }

        private float GetTimeFactor(Vector3 toPoint, Vector3 currentPoint, Vector3 prevPoint)
        {
            var distanceToPoint = Vector3.Distance(toPoint, currentPoint);

            var distanceBetweenPoints = Vector3.Distance(toPoint, prevPoint);

            return distanceToPoint / distanceBetweenPoints;
        }
        
        private void Clear()
        {
            if (_tween != null)
                LeanTween.cancel(_tween.uniqueId);
        }
        #endregion


    }
}
