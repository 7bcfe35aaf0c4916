/*
 * Heals a unit over time by a fixed amount every RegenTime, through a wait-time timer set up in
 * Init. Each update heals only when Init has run, the unit stands at an allowed teleport
 * destination type, is alive and below its maximum, the owner allows regen, and time has moved
 * forward. Whichever constructor is used, Init must be called before DoUpdate can heal, since Init
 * replaces the stored values and creates the timer.
 */
using GeneralPackage.Scripts.Common;
using UnityEngine;

namespace Game.Scripts.Clone
{
    public class HealthRegenLogic
    {
        #region Private Fields

        private Health _health;
        private WaitTimeLogic _regenLogic;

        private IGetTeleportDestinationType _getTeleportDestinationType;

        private RegenData _regenData;
        private ICanRegen _canRegen;
        private Transform _showHealPoint;

        #endregion

        #region Other

        public HealthRegenLogic(ICanRegen canRegen)
        {
            _canRegen = canRegen;
        }

        public HealthRegenLogic(RegenData regenData)
        {
            _regenData = regenData;
        }

        public void Init(Health health, IGetTeleportDestinationType getTeleportDestinationType, RegenData regenData,
            ICanRegen canRegen, Transform showHealPoint)
        {
            _health = health;
            _getTeleportDestinationType = getTeleportDestinationType;
            
            _regenData = regenData;
            _canRegen = canRegen;
            _showHealPoint = showHealPoint;
            // Regen is the timer's callback, so each finished wait adds RegenCount through
            // Health.Add, which clamps to the maximum.
            _regenLogic = new WaitTimeLogic(regenData.RegenTime, Regen);
        }

        public void DoUpdate(float deltaTime)
        {
            // Without Init, _health stays null and updates do nothing.
            if (_health != null)
            {
                // Only at a teleport destination the data lists, or at any when it covers all, can
                // the unit regen.
                if (_regenData.IsAllTeleportDestinationType ||
                    _regenData.TeleportDestinationTypes.Contains(_getTeleportDestinationType.TeleportDestinationType))
                    {
                    if (!_health.IsDie && !_health.IsFullHp && _canRegen.CanRegen() && deltaTime > 0)
                        {
                        // Each RegenTime spent waiting heals once; the overshoot carries into the
                        // next wait.
                        _regenLogic.TryDoAction(deltaTime);
                    }
                }
            }
        }

        private void Regen()
        {
            _health.Add(_regenData.RegenCount);
        }

        /// <summary>
        /// Whether the owner still lets the unit regen.
        /// </summary>
        public bool CanRegen() => _canRegen.CanRegen();

        public void Restart()
        {
            // Needs Init first, since the timer exists only after it.
            _regenLogic.Restart();
        }

        #endregion
    }
}
