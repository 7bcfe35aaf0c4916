/*
 * Health bar that also prints current and maximum health as text, and redraws that text every time
 * the value changes.
 */
using GeneralPackage.Scripts.Common.Extensions;
using UnityEngine;
namespace GeneralPackage.Scripts.UI.ResourceCounter
{
    public class BossHealthBar : HealthBar
    {
        [SerializeField] private TMPro.TextMeshProUGUI _text;

        /// <summary>
        /// Does not call the base Init and ignores all three arguments; it only draws the stored
        /// values so the text shows from the start.
        /// </summary>
        public override void Init(Transform followPoint, bool hideWithoutDamage, bool isWorldCanvas)
        {
            OnValueUpdated(_current, _max);
        }

        public override void OnValueUpdated(float current, float max)
        {
            base.OnValueUpdated(current, max);
            float value = _current;
            // Below 1000 the current value goes through Round, and from 1000 up through
            // RoundTo(1). The maximum is printed as stored.
            if(_current < 1000)
            {
                value = value.Round();
            }
            else
            {
                value = value.RoundTo(1);
            }
            _text.text = $"{value}/{_max}";
        }
    }
}
