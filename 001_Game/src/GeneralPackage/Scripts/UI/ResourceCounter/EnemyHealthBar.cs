/*
 * Enemy health bar that restarts a countdown of _hideWithoutDamageTime seconds on every hit, and
 * pulses its scale when a hit leaves health. With hiding enabled, each late update feeds the frame
 * time to that countdown, which decides whether the canvas alpha is forced back to 1.
 */
using GeneralPackage.Scripts.Common;
using UnityEngine;
namespace GeneralPackage.Scripts.UI.ResourceCounter
{
    public class EnemyHealthBar : HealthBar
    {
        [SerializeField] private float _hideWithoutDamageTime = 3f;
        [SerializeField] private ScaleUpObject _uiScaler;
        private WaitTimeLogic _hideLogic;

        public override void Init(Transform followPoint, bool hideWithoutDamage, bool isWorldCanvas)
        {
            base.Init(followPoint, hideWithoutDamage, isWorldCanvas);
            // The countdown only exists after Init, so OnDamage and OnLateUpdate depend on Init
            // having run first.
            _hideLogic = new WaitTimeLogic(_hideWithoutDamageTime);
            _hideLogic.Restart();
        }

        public void OnDamage(bool hasHp)
        {
            // Every hit restarts the countdown, including one that leaves no health; only the
            // scale pulse depends on hasHp.
            RestartHideLogic();
            if (hasHp)
            {
                _uiScaler.ScaleUpAndDown();
            }
        }

        protected override void OnLateUpdate(float deltaTime)
        {
            if (_hideOnNoDamage)
            {
                // While TryDecrementTime returns true, alpha is left as is; otherwise it is forced to
                // 1.
                if (_hideLogic.TryDecrementTime(deltaTime))
                    return;
                _canvasGroup.alpha = 1f;
            }
        }

        private void RestartHideLogic()
        {
            _hideLogic.Restart();
        }
    }
}
