using UnityEngine;

namespace Game.Scripts.Clone.AI
{
    public class PatrolPath
    {
        private PatrolPathData _data;
        /// <summary>
        /// Only the private setter writes this, so other classes can read IsFree but never set it.
        /// </summary>
        private bool _isFree;
        
        private int _currentPointIndex;

        public bool IsFree
        {
            get => _isFree;
            private set => _isFree = value;
        }

        public PatrolPath(PatrolPathData data)
        {
            _data = data;
            _isFree = true;
        }

        /// <summary>
        /// A unit takes the path: it counts as one more user of the path data.
        /// </summary>
        public void Select()
        {
            IsFree = false;
            _data.AddUserCount();
        }

        public void Clear()
        {
            if (IsFree)
                return;

            IsFree = true;
            _data.RemoveUserCount();
        }
        
        // Получить точку + обновить "счетчик" для этого пути
        public Vector3 GetPositionAndUpdate(out int pointIndex)
        {
            // The index starts at the last point, which is -1 when PatrolPoints is empty.
            pointIndex = _data.PatrolPoints.Count - 1;
            
            
            Vector3 nextPosition = Vector3.zero;

            // The current point, then the counter moves on to the next one.
            if (pointIndex >= 0)
            {
                pointIndex = Mathf.Min(_currentPointIndex, pointIndex);
                nextPosition = _data.PatrolPoints[pointIndex].position;
                UpdatePointIndex();
            }

            return nextPosition;
        }

        public Vector3 GetPositionAndUpdate()
        {
            return GetPositionAndUpdate(out _);
        }

        /// <summary>
        /// After the last point the path starts again from the first.
        /// </summary>
        private void UpdatePointIndex()
        {
            _currentPointIndex = (_currentPointIndex + 1) % _data.PatrolPoints.Count;
        }
    }
}
