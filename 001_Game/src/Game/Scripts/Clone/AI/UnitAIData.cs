using System.Collections.Generic;
using System.Linq;
using Game.Scripts.Mining;
using Game.Scripts.Upgrades;
using UnityEngine;

namespace Game.Scripts.Clone.AI
{
    /// <summary>
    /// Unit data for clone enemies, adding movement, animation and the chosen resolver.
    /// </summary>
    public class UnitAIData : UnitData
    {
        public MoveAgent MoveAgent => _moveAgent;
        public IAnimatorHolder AnimatorHolder => _animatorHolder;
        public UnitActionResolver Resolver => _resolver;
        public CloneEnemyData CloneEnemyData => _cloneEnemyData;

        public override AbstractEnemyData EnemyData => _cloneEnemyData;

        private MoveAgent _moveAgent;
        private IAnimatorHolder _animatorHolder;
        private UnitActionResolver _resolver;

        private readonly CloneEnemyData _cloneEnemyData;

        public bool IsLeader { get; }
        /// <summary>
        /// The number shown under the clone; handed back when it dies.
        /// </summary>
        public int AutoNumber { get; }
        public int Level { get; }

        /// <summary>
        /// The unit's AI is initialised with its states against this data, so states read it
        /// through their context.
        /// </summary>
        public UnitAIData(CloneSide side, Unit unit, CloneTargetType cloneTargetType, Armor armor, List<Weapon> weapons,
            double killReward, UnitAI unitAI, List<UnitAIState> states, bool isLeader, MoveAgent moveAgent, int level)
            : base(side, cloneTargetType, moveAgent)
        {
            _moveAgent = moveAgent;
            _animatorHolder = unit.GetComponent<IAnimatorHolder>();
            _cloneEnemyData = new CloneEnemyData(this);
            OnTeleportDestinationTypeChanged += _cloneEnemyData.OnCloneTeleportDestinationTypeChanged;

            IsLeader = isLeader;
            AutoNumber = CloneManager.TakeAutoNumber();
            Level = level;

            SetArmorAndWeapons(armor, weapons);
            Health.RespawnWithMaxHp();
            SetKillReward(killReward);

            unitAI.Init(states, this);
        }

        /// <summary>
        /// Also ends the chosen resolver and stops following the unit's own destination changes.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            OnTeleportDestinationTypeChanged -= _cloneEnemyData.OnCloneTeleportDestinationTypeChanged;
            _resolver?.Clear();
            _resolver = null;
        }

        public void SetResolver(UnitActionResolver resolver)
        {
            _resolver = resolver;
        }

        /// <summary>
        /// Whether there is any enemy for the unit to take.
        /// </summary>
        public bool IsNearEnemy()
        {
            return GetNearestEnemy() != null;
        }

        /// <summary>
        /// A miner's nearest mining object still standing; any other unit's nearest enemy unit,
        /// wherever it is.
        /// </summary>
        public override ITargetData GetNearestEnemy()
        {
            if (CloneTargetType == CloneTargetType.MiningObject)
            {
                Vector3 position = PositionHolder.GetPosition();

                return MiningObject.MiningObjects
                    .Where(miningObject => miningObject.Data.IsDead == false)
                    .OrderBy(miningObject => (miningObject.transform.position - position).sqrMagnitude)
                    .Select(miningObject => (ITargetData)miningObject.Data)
                    .FirstOrDefault();
            }

            return GetNearestHostileUnit(float.PositiveInfinity);
        }
    }
}
