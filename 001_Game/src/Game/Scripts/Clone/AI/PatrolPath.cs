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

        public void Select() { }

        public void Clear() { }
        
        // Получить точку + обновить "счетчик" для этого пути
        public Vector3 GetPositionAndUpdate(out int pointIndex)
        {
            // The index starts at the last point, which is -1 when PatrolPoints is empty.
            pointIndex = _data.PatrolPoints.Count - 1;
            
            
            Vector3 nextPosition = Vector3.zero;

            return nextPosition;
        }

        public Vector3 GetPositionAndUpdate()
        {
            return default;
        }

        private void UpdatePointIndex()
        {
        }
    }
}
