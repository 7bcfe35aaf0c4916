/*
 * Flying ability-driven unit. Init builds the ability AI, the drone data, movement, animator
 * triggers and health bar, and PostInit then finishes the AI. Each frame runs regen effects, then
 * the AI, then steering toward the enemy's attack point or the drone point. Death destroys the
 * object at once, and Clear unhooks enemy and death events before dropping the data.
 */
using Game.Scripts.Buildings;
using GeneralPackage.Buildings.Main.Scripts;
using Game.Scripts.Clone.AI;
using Game.Scripts.Clone.AI.Abilities;
using Game.Scripts.Upgrades;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Scripts.Clone
{
    public class Drone : Unit
    {
        [SerializeReference]
        private List<AbilityData> _abilityDatas;
        [SerializeField]
        private DroneMove _droneMove;
        [SerializeField]
        private Transform _spawnEffectPoint;
        [SerializeField]
        private Transform _resourceCounterPoint;
        /// <summary>
        /// How near an enemy must come for the drone to take it.
        /// </summary>
        [SerializeField]
        private float _detectRadius;

        private AbilityUnitAI _unitAI;
        private Game.Scripts.Clone.AI.DroneAIData _data;
        private LinkedList<HealthRegenLogic> _healthRegenLogics;

        public Transform SpawnEffectPoint => _spawnEffectPoint;
        public AI.DroneAIData AIData { get => _data; private set => _data = value; }

        public override UnitData Data => AIData;

        /// <summary>
        /// Other code adds regen effects to this list; the drone only updates them and removes
        /// finished ones.
        /// </summary>
        public LinkedList<HealthRegenLogic> HealthRegenLogics => _healthRegenLogics;

        public void Init(CloneTargetType cloneTargetType, TeleportDestinationType teleportDestinationType, Armor armor, List<Weapon> weapons, double killReward)
        {
            _unitAI = new AbilityUnitAI();
            _data = new Game.Scripts.Clone.AI.DroneAIData(cloneTargetType, armor, weapons, _abilityDatas, killReward,
                _unitAI, _droneMove, teleportDestinationType);

            // Subscribed before anything else in Init, so a death during setup still destroys the
            // drone.
            Data.OnDie += OnDie;

            _healthRegenLogics = new LinkedList<HealthRegenLogic>();

            // Set after the data is built, because the data object holds the detect radius.
            _data.DetectRadius = _detectRadius;
            _droneMove.Init(_collider);
            InitTriggerAnimator();
            var healthBar = CloneFactory.CreateDroneHealthBar(_healthBarPoint, true, out _healthCanvas);
            _data.Health.Init(new HealthBarHolder(healthBar, _data.Health, _data.Health, false, false));
        }

        /// <summary>
        /// Must run after Init, since the AI it finishes is created there.
        /// </summary>
        public void PostInit()
        {
            _unitAI.PostInit();
        }

        private void Update()
        {
            // Regen, AI and movement all use the same frame time.
            float deltaTime = Time.deltaTime;

            UpdateHealthRegenLogics(deltaTime);

            // The AI runs before steering, so the move target uses this frame's enemy choice.
            _unitAI.DoUpdate(deltaTime);
            UpdateMove();
        }

        /// <summary>
        /// The drone flies to the point it attacks its enemy from, and without one follows its point
        /// by the player.
        /// </summary>
        private void UpdateMove()
        {
            // HasEnemy is checked first, so a dead enemy is not used as the move target.
            if (_data.EnemyData.HasEnemy())
                _droneMove.TargetPosition = _data.EnemyData.Enemy.PositionHolder.GetAttackPosition(_droneMove.GetPosition());
            else if (_data.DronePoint != null)
                _droneMove.TargetPosition = _data.DronePoint.position;

            // With neither an enemy nor a drone point, the last target position is kept and still
            // moved toward.
            _droneMove.MoveToTargetPosition();
        }

        private void UpdateHealthRegenLogics(float deltaTime)
        {
            // The next node is saved before the current one may be removed, because a removed node
            // no longer links to its neighbours.
            LinkedListNode<HealthRegenLogic> node = _healthRegenLogics.First;
            LinkedListNode<HealthRegenLogic> nextNode;

            while (node != null)
            {
                HealthRegenLogic healthRegenLogic = node.Value;
                nextNode = node.Next;

                healthRegenLogic.DoUpdate(deltaTime);

                // An effect whose owner can no longer regen is finished and is dropped.
                if (healthRegenLogic.CanRegen() == false)
                {
                    _healthRegenLogics.Remove(node);
                }

                node = nextNode;
            }
        }

        private void OnDie(ITargetData from)
        {
            // No die delay: the object goes in the same frame as the death.
            Destroy(gameObject);
        }

        protected override void Clear()
        {
            _droneMove.StopMove();

            // The AI stops before the enemies are dropped, and the data is cleared last.
            _unitAI.Clear();
            _data.SetEnemy(null);
            EnemyData.SetEnemy(null);
            _data.OnTeleportDestinationTypeChanged -= EnemyData.OnCloneTeleportDestinationTypeChanged;
            Data.OnDie -= OnDie;
            _data.Clear();

            // After this, Data and AIData return null.
            _data = null;
        }

        /// <summary>
        /// Animation events reach the ability that is listening, the one whose attack is playing.
        /// </summary>
        public override void AttackAnim()
        {
            _unitAI.OnAttackAnim?.Invoke();
        }

        public override void EndAttackAnim()
        {
            _unitAI.OnEndAttackAnim?.Invoke();
        }
    }
}
