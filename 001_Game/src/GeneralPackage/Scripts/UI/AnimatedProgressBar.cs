/*
 * Eases the bar's fill toward each new value over several frames instead of setting it at once.
 * UpdateFillImage only stores the target and arms Update, which then lerps a little every frame.
 */
using System;
using UnityEngine;
namespace GeneralPackage.Scripts.UI
{
    public class AnimatedProgressBar : ProgressBarUI
    {
        [SerializeField] private float _speed;
        private float _newValue;
        private bool _canUpdate;
        
        protected override void UpdateFillImage(float value)
        {
            _newValue = value;
            UpdateCanUpdate();
        }

        private void Update()
        {
            if (!_canUpdate)
                return;
            
            // The lerp steps shrink as the gap narrows, so the fill would approach the target
            // without reaching it. Snapping once within 0.01 ends the animation. For example,
            // speed 5 at 60 fps closes about 8% of the remaining gap per frame.
            if (Math.Abs(_fillImage.fillAmount - _newValue) < .01f)
            {
                _fillImage.fillAmount = _newValue;
                _canUpdate = false;
            }
            else
            {
                _fillImage.fillAmount = Mathf.Lerp(_fillImage.fillAmount, _newValue, _speed * Time.deltaTime);
            }
        }

        private void UpdateCanUpdate()
        {
            // A target of zero animates too, so a reset bar empties.
            _canUpdate = _newValue != _fillImage.fillAmount || _fillImage.fillAmount < 1;
        }
    }
}
