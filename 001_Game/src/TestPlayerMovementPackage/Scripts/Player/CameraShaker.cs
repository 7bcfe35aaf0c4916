/*
 * Rocks this object about _axis with a shake that fades out. Shake records the current local
 * rotation as the rest pose and runs a looping 0–360 tween that applies a shrinking sine rotation
 * on top of it. A second tween then cancels the loop after _dropOffTime. Pressing A triggers a
 * shake.
 */
using UnityEngine;

namespace TestPlayerMovementPackage.Scripts.Player
{
    public class CameraShaker : MonoBehaviour
    {
        [SerializeField] private float _shakeAmount;
        [SerializeField] private float _shakePeriodTime;
        [SerializeField] private float _dropOffTime;
        [SerializeField] private Vector3 _axis;

        private Quaternion _defaultLocalRotation;

        public void Init()
        {
            _defaultLocalRotation = transform.localRotation;
        }

        public void Shake()
        {
            Init();

            LTDescr shakeTween = null;

            float currentShakeAmount = _shakeAmount;

            shakeTween = LeanTween.value(0, 360f, _shakePeriodTime).setLoopClamp().setOnUpdate(val =>
            {
                // At val 180 the factor is 0.5; the amount is multiplied in place on every update,
                // so it keeps shrinking across loops even though val restarts at 0.
                float decreaseFactor = (1.0f - (val / 360f));

                currentShakeAmount *= decreaseFactor;

                // Sin(2·val) gives two full swings per period.
                Quaternion shakeRotation = Quaternion.AngleAxis(
                    (currentShakeAmount) * Mathf.Sin(2 * val * Mathf.Deg2Rad),
                    _axis);
                
                gameObject.transform.localRotation = _defaultLocalRotation * shakeRotation;
            });

            LeanTween.value(0, 1f, _dropOffTime)
                .setEase(LeanTweenType.easeOutQuad)
                .setOnComplete(() => LeanTween.cancel(shakeTween.id));
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.A))
            {
                Init();
                Shake();
            }
        }
    }
}
