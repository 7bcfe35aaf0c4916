/*
 * Damages units around its own position over and over while it has data. Init starts a delay
 * timer; when it fires, StartDamage hits once and switches Update to an interval timer that hits
 * again each interval. Lock freezes both timers where they are, and destruction drops the data so
 * Update stops. Each hit builds a radius damage rule at the current position, spawns an effect
 * and, if a trigger name is set, fires the animator.
 */
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Controllers;
using UnityEngine;

namespace Game.Scripts.ArenaEvent
{
    public class DeathZone : MonoBehaviour
    {
        [SerializeField] private CustomEffectData _customEffectData;
        [SerializeField] private Animator _animator;
        [SerializeField] private string _damageAnim;
        private DeathZoneData _data;
        private AllDamageUnitsInRadiusRule _damageRule;
        private WaitTimeLogic _damageIntervalLogic;
        private WaitTimeLogic _damageDelayLogic;
        private bool _isLocked;
        private Vector3 _centerDamagePoint;

        public void Init(DeathZoneData data)
        {
            _data = data;
            // Nulling the interval sends Update back to the delay phase when the zone is
            // initialised again.
            _damageIntervalLogic = null;
            StartDamageDelayTimeLogic();
        }

        private void StartDamageIntervalTimeLogic()
        {
            _damageIntervalLogic = new WaitTimeLogic(_data.DamageInterval, Damage);
        }

        private void StartDamageDelayTimeLogic()
        {
            _damageDelayLogic = new WaitTimeLogic(_data.DamageDelay, StartDamage);
        }

        private void Update()
        {
            // _data is null before Init and after Clear, so no timer is touched then.
            if (_data == null || _isLocked)
            {
                return;
            }

            // The delay runs first; once it ends, hits repeat every interval.
            if (_damageIntervalLogic == null)
            {
                // With DamageDelay 2 the first hit lands after 2 seconds of unlocked frames, since
                // locked frames return early.
                _damageDelayLogic.DoUpdate(Time.deltaTime);
            }
            else
            {
                _damageIntervalLogic.TryDoAction(Time.deltaTime);
            }
        }

        private void StartDamage()
        {
            Damage();
            // The interval timer starts only after the first hit, so the second hit comes one
            // interval later.
            StartDamageIntervalTimeLogic();
        }

        /// <summary>
        /// The centre is taken at the hit, so a moving zone hurts around where it is now.
        /// </summary>
        private void Damage()
        {
            _centerDamagePoint = transform.position;
            _damageRule = new AllDamageUnitsInRadiusRule(_data.DamageInRadiusData, _centerDamagePoint);
            _damageRule.Proceed();

            CustomEffect.Create(_customEffectData, _centerDamagePoint, out CustomEffectComponents _);
            TryPlayAnim();
        }

        private void TryPlayAnim()
        {
            // An empty trigger name means the animator is never used.
            if (string.IsNullOrEmpty(_damageAnim))
            {
                return;
            }

            _animator.SetTrigger(_damageAnim);
        }

        public void Lock()
        {
            _isLocked = true;
        }

        public void Unlock()
        {
            _isLocked = false;
        }

        /// <summary>
        /// The zone deals no more damage.
        /// </summary>
        private void Clear()
        {
            _data = null;
            _damageIntervalLogic = null;
            _damageDelayLogic = null;
        }

        private void OnDestroy()
        {
            Clear();
        }
    }
}
