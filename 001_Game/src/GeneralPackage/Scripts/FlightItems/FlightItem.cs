using System;
using System.Linq.Expressions;
using UnityEngine;

namespace GeneralPackage.Scripts.FlightItems
{
    public class FlightItem : MonoBehaviour
    {
        [SerializeField] private float delayToDestroy;
        
        private bool _isMoveInParabola;
        private Vector3 _startPoint;
        private Transform _endPoint;
        private float _height;
        private float _timeFlight;
        private float _flightStartTime;
        
        /// <summary>
        /// The item goes after its delay, wherever its flight is by then.
        /// </summary>
        private void Start()
        {
            Destroy(gameObject, delayToDestroy);
        }

        /// <summary>
        /// Time is measured from Time.timeSinceLevelLoad, so a level reload during flight changes
        /// the progress.
        /// </summary>
        public void MoveInParabola(Vector3 start, Transform end, float height, float time)
        {
            _isMoveInParabola = true;
            _startPoint = start;
            _endPoint = end;
            _height = height;
            _timeFlight = time;
            _flightStartTime = Time.timeSinceLevelLoad;
        }
        
        private void Update()
        {
            if (_isMoveInParabola)
            {
                // The end is read from the Transform every frame, so the arc follows a moving
                // target.
                var value = Parabola(_startPoint, _endPoint.position, _height, Mathf.Clamp01((Time.timeSinceLevelLoad - _flightStartTime) / _timeFlight));
                
                // The Lerp factor is the same flight progress, so the item reaches the arc point
                // fully only at t = 1; past its time it stays on the target.
                transform.position = Vector3.Lerp(transform.position, value, Mathf.Clamp01((Time.timeSinceLevelLoad - _flightStartTime) / _timeFlight));
                
            }
        }
        
        private Vector3 Parabola(Vector3 start, Vector3 end, float height, float t)
        {
            Func<float, float> ParabolaFunc = x => {
                
                // Arc height peaks at x = 0.5: with height 2, 4*2*0.5*0.5 = 2, and it is 0 at both
                // ends.
                float f = 4 * height * x * (1 - x);
                return f;
            };
 
            var mid = Vector3.Lerp(start, end, t);
 
            // The arc is added on top of the straight-line height from start to end.
            return new Vector3(mid.x, ParabolaFunc(t) + Mathf.Lerp(start.y, end.y, t), mid.z);
        }
    }
}
