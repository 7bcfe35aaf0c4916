using UnityEngine;

namespace GeneralPackage.Scripts.Common.ToolTips
{
    /// <summary>
    /// Slides a UI transform from a start position using the time and distance in MoveUILogicData.
    /// </summary>
    public class MoveUILogic
    {
        private MoveUILogicData _data;
        private Transform _moveTransform;
        private GameObject _moveObject;

        private Vector3 _startPosition;

        public void Init(MoveUILogicData data, 
            Transform moveTransform, GameObject moveObject)
        {
            
        } 
        
        /// <summary>
        /// The given position is stored as the origin the move offsets from.
        /// </summary>
        public void StartMove(Vector3 startPosition)
        {
            
        }
        
        private void StartMove()
        {
            
        }

        public void Clear()
        {
            
        }

        private void OnMoveValueChanged(float value)
        {
            
        }
    }
}
