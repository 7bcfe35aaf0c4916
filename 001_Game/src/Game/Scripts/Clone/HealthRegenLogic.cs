using GeneralPackage.Scripts.Common;
using UnityEngine;

namespace Game.Scripts.Clone
{
    /// <summary>
    /// Heals the unit by a fixed amount after a wait that depends on where the unit was teleported.
    /// </summary>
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

        public void Init(Health health, IGetTeleportDestinationType getTeleportDestinationType, RegenData regenData,
            ICanRegen canRegen, Transform showHealPoint)
        {
            _health = health;
            _getTeleportDestinationType = getTeleportDestinationType;
            
            _regenData = regenData;
            _canRegen = canRegen;
            _showHealPoint = showHealPoint;
        }

        public void DoUpdate(float deltaTime)
        {
            // Skips all work until Init has supplied a Health.
            if (_health != null)
            {
                foreach (RegenSettlement enemyRegenSettlement in _regenData.RegenSettlements)
                {
                    // Only settlements matching the current teleport destination can trigger
                    // regen.
                    if (_getTeleportDestinationType.CurrentTeleportDestinationType == enemyRegenSettlement.CloneTeleport.CloneTeleportDestinationType)
                    {
                        // No regen while dead, at full HP, blocked by the owner, or when time is
                        // paused.
                        if (!_health.IsDie && !_health.IsFullHp && _canRegen.CanRegen && deltaTime > 0)
                        {
                            // Restarted on every qualifying update, so the wait begins again with
                            // that settlement's time.
                            _regenLogic.Restart(Regen, enemyRegenSettlement.WaitTime);
                        }
                    }
                }
            }
        }

        private void Regen()
        {
            // Goes through Health.Add, so healing never exceeds MaxHp.
            _health.Add(_regenData.RegenHp);
        }

        public void Restart()
        {
            _regenLogic.Restart();
        }

        #endregion
    }
}
