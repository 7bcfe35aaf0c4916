using GeneralPackage.Scripts.UI;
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
            _data = data;
            _moveTransform = moveTransform;
            _moveObject = moveObject;
        } 
        
        /// <summary>
        /// The given position is stored as the origin the move offsets from.
        /// </summary>
        public void StartMove(Vector3 startPosition)
        {
            _startPosition = startPosition;
            StartMove();
        }
        
        /// <summary>
        /// Runs from 0 to 1 over the life time, then hides the moved object.
        /// </summary>
        private void StartMove()
        {
            Clear();
            _moveTransform.position = _startPosition;
            LeanTween.value(_moveObject, OnMoveValueChanged, 0, 1, _data.LifeTime).setOnComplete(Hide);
        }

        public void Clear()
        {
            LeanTween.cancel(_moveObject);
        }

        /// <summary>
        /// Rises from the origin by the distance along the curve (evenly without one).
        /// </summary>
        private void OnMoveValueChanged(float value)
        {
            float progress = _data.MoveCurve != null ? _data.MoveCurve.Evaluate(value) : value;
            _moveTransform.position = _startPosition + Vector3.up * (_data.Distance * progress);
        }

        /// <summary>
        /// A view hides through itself, so its owner hears of it; any other object is switched off.
        /// </summary>
        private void Hide()
        {
            if (_moveObject.TryGetComponent(out ActivateView view))
                view.Hide();
            else
                _moveObject.SetActive(false);
        }
    }
}
