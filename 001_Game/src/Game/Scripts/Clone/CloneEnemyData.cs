/*
 * Holds one unit's current enemy and its hooks on that enemy. SetEnemy unhooks the old enemy and
 * frees its place among the player's attackers. It caps how many units take the player, then
 * registers with the new enemy and subscribes to its death and destination changes. Those events,
 * and the unit's own destination change, clear the enemy and have the unit data choose a new one
 * at default priority.
 */
using Game.Scripts.Buildings;
using Game.Scripts.Clone.AI;
using Game.Scripts.Clone.AI.Datas;
using Game.Scripts.UI;

namespace Game.Scripts.Clone
{
    public class CloneEnemyData : AbstractEnemyData
    {
        private readonly UnitData _data;

        public CloneEnemyData(UnitData data)
        {
            _data = data;
        }

        public override bool HasEnemy()
        {
            // With no enemy, nothing is cleared or raised.
            if (Enemy == null) { return false; }

            if (Enemy.IsDead)
            {
                // The enemy is cleared before its death is raised, which unhooks OnEnemyDie so
                // this raise does not start retargeting here. The dead enemy raises its death with
                // this unit as the source.
                ITargetData enemy = Enemy;
                SetEnemy(null);
                enemy.RaiseDie(_data);

                return false;
            }

            return true;
        }

        public override void SetEnemy(ITargetData newEnemy)
        {
            if (Enemy != null)
            {
                // Setting the same enemy again returns early, so its handlers are not subscribed
                // twice.
                if (Enemy == newEnemy) { return; }

                Enemy.OnTeleportDestinationTypeChanged -= OnEnemyTeleportDestinationTypeChanged;
                Enemy.OnDie -= OnEnemyDie;
                Enemy.RemoveEntity(_data);

                // A unit leaving the player frees its place among the player's attackers.
                if (Enemy is PlayerData && PlayerEnemyController.IsAwake)
                    PlayerEnemyController.Instance.TryRemove(_data);
            }

            // Only as many units as the player's cap allows take the player as their enemy.
            if (newEnemy is PlayerData && PlayerEnemyController.IsAwake && PlayerEnemyController.Instance.TryAdd(_data, false) == false)
                newEnemy = null;

            // The enemy is stored before the base checks below, so a unit in base can hold an
            // enemy it neither registers with nor listens to.
            Enemy = newEnemy;

            if (newEnemy == null) { return; }

            // A unit in base that does not attack outward only hooks enemies that are also in
            // base. A unit barred from attacking inside base only hooks enemies outside it.
            if (_data.TeleportDestinationType == TeleportDestinationType.Base)
            {
                if (_data.IsAttackToUnitInBase == false)
                {
                    if (newEnemy.TeleportDestinationType != TeleportDestinationType.Base)
                    {
                        return;
                    }
                }

                if (_data.CanAttackUnitInBase == false)
                {
                    if (newEnemy.TeleportDestinationType == TeleportDestinationType.Base)
                    {
                        return;
                    }
                }
            }


            // If the enemy refuses this unit, it stays stored but without event hooks.
            if (newEnemy.TryAddEntity(_data) == false) { return; }

            newEnemy.OnTeleportDestinationTypeChanged += OnEnemyTeleportDestinationTypeChanged;
            newEnemy.OnDie += OnEnemyDie;
        }

        private void OnEnemyDie(ITargetData from)
        {
            // Unhooks from the sender before retargeting, since SetEnemy only unhooks the current
            // enemy.
            // A blow from no unit (the cannon, a zone) comes with nothing to unhook from.
            if (from != null)
                from.OnDie -= OnEnemyDie;
            TrySetNewEnemy();
        }

        private void OnEnemyTeleportDestinationTypeChanged(TeleportDestinationType teleportDestinationType)
        {
            TrySetNewEnemy();
        }

        public override void OnCloneTeleportDestinationTypeChanged(TeleportDestinationType teleportDestinationType)
        {
            TrySetNewEnemy();
        }

        private void TrySetNewEnemy()
        {
            // Clearing first unhooks the old enemy, so the new choice starts clean.
            SetEnemy(null);
            _data.TrySetNewEnemy(TargetFilterableUnitPriority.Default);
        }
    }
}
