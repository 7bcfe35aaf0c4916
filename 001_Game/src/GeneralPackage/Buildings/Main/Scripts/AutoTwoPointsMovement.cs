/*
 * Moves its GameObject back and forth between two points with LeanTween moves eased by a curve.
 * Restart picks the direction from a flag: the first call, with the flag false, goes to the start
 * point, and each call then flips the flag so the next one goes to the end point. OnEnable starts
 * a move at once, and Update passes the frame time to a wait logic built with one second and
 * Restart as its action. Each new move, and disabling, first cancels the running tween.
 */
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    public class AutoTwoPointsMovement : MonoBehaviour
    {
        [SerializeField]
        private Transform _startPoint;

        [SerializeField]
        private Transform _endPoint;

        [SerializeField]
        private float _moveTime = .5f;

        [SerializeField]
        private AnimationCurve _moveCurve;

        private LTDescr _tween;
        private GeneralPackage.Scripts.Common.WaitTimeLogic _waitTimeLogic;
        private bool _isStart;

        private void Awake()
        {
            _waitTimeLogic = new GeneralPackage.Scripts.Common.WaitTimeLogic(1f)
                .AddAction(Restart);
        }

        private void OnEnable()
        {
            Restart();
        }

        private void OnDisable()
        {
            Clear();
        }

        private void Update()
        {
            _waitTimeLogic.TryDoAction(Time.deltaTime);
        }

        private void Restart()
        {
            if (_isStart)
            {
                ToEnd();
            }
            else
            {
                ToStart();
            }

            // The flip comes after the move is chosen, so the sequence is start, end, start and so
            // on.
            _isStart = !_isStart;
        }

        private void ToStart()
        {
            Clear();
            print("ToStart");
            _tween = LeanTween.move(gameObject, _startPoint.position, _moveTime)
                .setEase(_moveCurve);
        }

        private void ToEnd()
        {
            Clear();
            print("ToEnd");
            _tween = LeanTween.move(gameObject, _endPoint.position, _moveTime)
                .setEase(_moveCurve);
        }

        private void Clear()
        {
            // The field is nulled afterwards, so a second Clear cancels nothing.
            if (_tween != null) LeanTween.cancel(_tween.uniqueId);
            _tween = null;
        }
    }
}
