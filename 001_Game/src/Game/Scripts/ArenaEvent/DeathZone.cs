using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common;
using UnityEngine;

namespace Game.Scripts.ArenaEvent
{
    public class DeathZone : MonoBehaviour
    {
        [SerializeField] private CustomEffectData _customEffectData;
        [SerializeField] private Animator _animator;
        /// <summary>
        /// Animator trigger name; an empty name makes TryPlayAnim skip playback.
        /// </summary>
        [SerializeField] private string _damageAnim;
        /// <summary>
        /// Radius, damage, interval and delay come from this data, set by Init.
        /// </summary>
        private DeathZoneData _data;
        private AllDamageUnitsInRadiusRule _damageRule;
        private WaitTimeLogic _damageIntervalLogic;
        /// <summary>
        /// Delays the first hit after the zone appears so units have time to leave.
        /// </summary>
        private WaitTimeLogic _damageDelayLogic;
        /// <summary>
        /// While locked, the zone does not deal damage.
        /// </summary>
        private bool _isLocked;
        /// <summary>
        /// Damage is measured from this point, not from the transform each frame.
        /// </summary>
        private Vector3 _centerDamagePoint;

        public void Init(DeathZoneData data)
        {
        }

        private void StartDamageIntervalTimeLogic()
        {
        }

        private void StartDamageDelayTimeLogic()
        {
        }

        private void Update()
        {
        }

        private void StartDamage()
        {
        }

        private void Damage()
        {
        }

        private void TryPlayAnim()
        {
        }

        /// <summary>
        /// Lock and Unlock pause and resume damage without clearing the timers.
        /// </summary>
        public void Lock()
        {
        }

        public void Unlock()
        {
        }

        private void Clear()
        {
        }
    }
}
