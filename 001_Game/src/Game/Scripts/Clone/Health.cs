/*
 * Tracks a unit's hit points, with the maximum raised by a buff percent, and fires damage and
 * death events. Damage lowers hit points without clamping and refreshes the bar. It then asks the
 * reflect logic to return damage to the source, raises OnGetDamage, and marks death once hit
 * points reach zero or below. Death fires OnDie once and drops both event lists, so listeners must
 * subscribe again after Respawn. Healing and buff changes clamp hit points between zero and the
 * maximum.
 */
using System;
using Game.Scripts.Clone.AI;

namespace Game.Scripts.Clone
{
    public class Health : IGetCurrentHp, IGetMaxHp
    {
        #region Private Fields

        private float _currentHp;
        private float _baseMaxHp;
        private float _buffMaxHpPercent;

        #endregion

        #region Public Properties
        
        /// <summary>
        /// The buff is a fraction: base 100 with 0.25 gives 125.
        /// </summary>
        public float MaxHp => _baseMaxHp + (_baseMaxHp * _buffMaxHpPercent);
        public float CurrentHp => _currentHp;

        public bool IsDie => _isDie;

        public bool HasHp => _currentHp > 0;
        public bool IsFullHp => _currentHp >= MaxHp;

        #endregion

        #region Public Fields

        public Action<ITargetData> OnDie;
        public Action<ITargetData, float> OnGetDamage;

        #endregion

        #region Private Fields

        private bool _isDie;
        private HealthBarHolder _healthBarHolder;

        private ReflectDamageLogic _reflectDamageLogic;

        #endregion
        
        #region Public Properties

        public HealthBarHolder HealthBarHolder => _healthBarHolder;

        #endregion

        #region Other

        public void Init(HealthBarHolder healthBarHolder) => _healthBarHolder = healthBarHolder;

        public void Damage(ITargetData from, float damage, out bool wasKill)
        {
            // Not clamped here, so hit points can go negative until Add or a buff change clamps
            // them.
            _currentHp -= damage;
            wasKill = false;
            // The bar refreshes before any event, so at zero or below it is removed before OnDie
            // runs.
            TryUpdateHealthBar();

            TryReflectDamage(from, damage);
            OnGetDamage?.Invoke(from, damage);

            if (!HasHp)
            {
                // Every lethal hit sets wasKill, even on a unit that is already dead; OnDie fires
                // only the first time.
                TryDie(from);
                wasKill = true;
            }
        }

        private void TryReflectDamage(ITargetData target, float damage)
        {
            if (target != null && _reflectDamageLogic != null)
            {
                // The reflect logic sends back its share of the damage after its delay.
                _reflectDamageLogic.StartReflect(target, damage);
            }
        }

        public void Add(float regenHp)
        {
            _currentHp += regenHp;
            TryClampCurrentHp();
        }

        /// <summary>
        /// The bar, while it stands, shows the hit points whichever way they changed.
        /// </summary>
        private void TryUpdateHealthBar()
        {
            if (_healthBarHolder != null && _healthBarHolder.HealthBar != null)
                _healthBarHolder.UpdateHealthBar();
        }

        private void TryDie(ITargetData from)
        {
            if (!IsDie)
            {
                OnDie?.Invoke(from);
                // With the handlers cleared, later damage raises no events until new handlers
                // subscribe.
                OnGetDamage = null;
                OnDie = null;
            }

            _isDie = true;
        }

        public void RespawnWithMaxHp()
        {
            Respawn(MaxHp);
        }

        public void Respawn(float newHp)
        {
            // Not clamped, so a value above MaxHp stays until the next Add or buff change.
            _currentHp = newHp;

            _isDie = false;
            TryUpdateHealthBar();
        }

        public void SetBaseMaxHp(float baseMaxHp)
        {
            _baseMaxHp = baseMaxHp;
            // Unlike a buff change, a new base does not clamp current hit points.
            TryUpdateHealthBar();
        }

        public void SetBuffMaxHpPercent(float buffMaxHpPercent)
        {
            _buffMaxHpPercent = buffMaxHpPercent;
            TryClampCurrentHp();
        }

        private void TryClampCurrentHp()
        {
            // Example: a maximum of 125 with current 130 after a heal gives 125, and a negative
            // value becomes 0.
            _currentHp = UnityEngine.Mathf.Clamp(_currentHp, 0, MaxHp);
            TryUpdateHealthBar();
        }

        public void SetReflectDamageLogic(ReflectDamageLogic reflectDamageLogic)
        {
            _reflectDamageLogic = reflectDamageLogic;
        }

        #endregion
    }
}
