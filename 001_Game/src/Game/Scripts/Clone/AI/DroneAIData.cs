/*
 * Builds the per-unit data of a player-side drone. Movement, animator and rotator come from the
 * given DroneMove, and the drone point comes from a Player found in the scene. Enemy tracking,
 * equipment, full health, kill reward and teleport destination are set before the data is handed
 * to the unit's AI.
 */
using System.Collections.Generic;
using Game.Scripts.Buildings;
using Game.Scripts.Clone.AI.Abilities;
using Game.Scripts.Upgrades;
using GeneralPackage.Scripts.Common;
using UnityEngine;

namespace Game.Scripts.Clone.AI
{
    public class DroneAIData : UnitData, IAbilityUnitData
    {
        public DroneMove DroneMove { get; private set; }

        public TransformRotator TransformRotator { get; }
        public IAnimatorHolder AnimatorHolder { get; private set; }
        public CloneEnemyData CloneEnemyData { get; }

        public override AbstractEnemyData EnemyData { get; }

        /// <summary>
        /// Null when no Player object exists in the scene at construction time, since the lookup is
        /// made only once, in the constructor.
        /// </summary>
        public Transform DronePoint { get; private set; }

        public DroneAIData(CloneTargetType cloneTargetType, Armor armor, List<Weapon> weapons, List<AbilityData> abilityDatas,
            double killReward, AbilityUnitAI unitAI, DroneMove droneMove, TeleportDestinationType teleportDestinationType)
            : base(CloneSide.Player, cloneTargetType, droneMove)
        {
            DroneMove = droneMove;
            // The drone keeps to the next of the player's drone points.
            DronePoint = Object.FindObjectOfType<Player>()?.DronePoint;
            AnimatorHolder = droneMove.GetComponent<IAnimatorHolder>();
            TransformRotator = droneMove.TransformRotator;
            CloneEnemyData = new CloneEnemyData(this);
            EnemyData = CloneEnemyData;
            // Subscribed before SetTeleportDestinationType runs below, so the enemy data already
            // listens when the type is set.
            OnTeleportDestinationTypeChanged += CloneEnemyData.OnCloneTeleportDestinationTypeChanged;

            SetArmorAndWeapons(armor, weapons);
            Health.RespawnWithMaxHp();
            SetKillReward(killReward);
            SetTeleportDestinationType(teleportDestinationType);

            unitAI.Init(abilityDatas, this);
        }

        /// <summary>
        /// True when the GetNearestEnemy override below finds any hostile unit within DetectRadius.
        /// </summary>
        public bool IsNearEnemy() { return GetNearestEnemy() != null; }

        /// <summary>
        /// Overrides the base nearest-enemy lookup for the drone.
        /// It takes the nearest enemy unit within its detect radius.
        /// </summary>
        public override ITargetData GetNearestEnemy() { return GetNearestHostileUnit(DetectRadius); }
    }
}
