using System;
using Game.Scripts.Buildings;
using Game.Scripts.Clone.AI;
using GeneralPackage.Scripts.Inventory;

namespace Game.Scripts.Clone
{
    public abstract class AbstractEnemyData
    {
        /// <summary>
        /// Protected so subclasses can query the nearest enemy on demand instead of holding a fixed
        /// reference.
        /// </summary>
        protected                        Func<ITargetData> GetNearestEnemyFunc;
        private                          ITargetData       _enemy;

        public abstract                  bool              HasEnemy();

        public void SetGetNearestEnemyFunc(Func<ITargetData> func)
        {
            GetNearestEnemyFunc = func;
        }

        public abstract void SetEnemy(ITargetData enemy);

        /// <summary>
        /// The unit itself moved to another destination, so its enemy may be out of reach: it is
        /// dropped.
        /// </summary>
        public virtual void OnCloneTeleportDestinationTypeChanged(TeleportDestinationType teleportDestinationType)
        {
            SetEnemy(null);
        }

        /// <summary>
        /// Virtual getter with a protected setter: only subclasses assign the enemy, normally
        /// through SetEnemy.
        /// </summary>
        public virtual ITargetData Enemy
        {
            get => _enemy;
            protected set => _enemy = value;
        }
    }
}
