/*
 * Builds the per-unit data of a boss. It fixes the side to Boss and takes movement, animator and
 * rotator from the given move agent. It then sets up enemy tracking, equipment, full health, kill
 * reward and teleport destination, and finally hands itself to the unit's AI.
 */
using System.Collections.Generic;
using Game.Scripts.Buildings;
using Game.Scripts.Clone.AI.Abilities;
using Game.Scripts.Upgrades;
using GeneralPackage.Scripts.Common;

namespace Game.Scripts.Clone.AI
{
    public class BossAIData : UnitData, IAbilityUnitData
    {
        public MoveAgent MoveAgent { get; private set; }
        public IAnimatorHolder AnimatorHolder { get; private set; }

        public TransformRotator TransformRotator { get; }
        public CloneEnemyData CloneEnemyData { get; }

        public override AbstractEnemyData EnemyData { get; }

        public BossAIData(CloneTargetType cloneTargetType, Armor armor, List<Weapon> weapons, List<AbilityData> abilityDatas,
            double killReward, AbilityUnitAI unitAI, MoveAgent moveAgent, TeleportDestinationType teleportDestinationType)
            : base(CloneSide.Boss, cloneTargetType, moveAgent)
        {
            MoveAgent = moveAgent;
            AnimatorHolder = moveAgent.GetComponent<IAnimatorHolder>();
            TransformRotator = moveAgent.TransformRotator;
            CloneEnemyData = new CloneEnemyData(this);
            EnemyData = CloneEnemyData;
            // Subscribed before SetTeleportDestinationType runs below, so the enemy data is
            // already listening when the destination type is set.
            OnTeleportDestinationTypeChanged += CloneEnemyData.OnCloneTeleportDestinationTypeChanged;

            SetArmorAndWeapons(armor, weapons);
            Health.RespawnWithMaxHp();
            SetKillReward(killReward);
            SetTeleportDestinationType(teleportDestinationType);

            // This is the last step, so the AI gets data whose equipment, health and enemy
            // tracking are already in place.
            unitAI.Init(abilityDatas, this);
        }

        public bool IsNearEnemy() { return GetNearestEnemy() != null; }

        /// <summary>
        /// Overrides the base nearest-enemy lookup for the boss.
        /// It takes the nearest enemy unit within its detect radius.
        /// </summary>
        public override ITargetData GetNearestEnemy() { return GetNearestHostileUnit(DetectRadius); }
    }
}
