using Game.Scripts.Buildings;
using Game.Scripts.Clone.AI;
using Game.Scripts.Controllers;
using Game.Scripts.Tutorials;
using Game.Scripts.Upgrades;
using GeneralPackage.Buildings.Main.Scripts;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Scripts.Clone
{
    /// <summary>
    /// Unit of either side driven by configured states; leaders respawn through the leader controller
    /// when they die.
    /// </summary>
    public class Clone : Unit
    {
        [SerializeReference]
        private List<UnitAIState> _states;
        [SerializeField]
        private MoveAgent _moveAgent;
        [Space]
        [SerializeField]
        private UnderCloneText _nameText;
        [SerializeField]
        private GameObject _circleGameObject;
        [SerializeField]
        private ScaleUpObject _spawnScaleUpObject;
        /// <summary>
        /// How far around a point the clone notices an enemy.
        /// </summary>
        [SerializeField]
        private float _detectRadius;

        private UnitAI _unitAI;
        private UnitAIData _data;

        public UnitAIData AIData => _data;
        public override UnitData Data => _data;
        public CloneBuffLogic CloneBuffLogic { get; private set; }
        /// <summary>
        /// The body's reach on the ground, from the collider's horizontal extent.
        /// </summary>
        public float Radius => Mathf.Max(_collider.bounds.extents.x, _collider.bounds.extents.z);

        public void Init(CloneSide side, CloneTargetType cloneTargetType, Armor armor, List<Weapon> weapons, TeleportDestinationType teleportDestinationType,
            bool isLeader, double killReward, int level)
        {
            // Leaders hide the ground circle.
            if (isLeader) { _circleGameObject.SetActive(false); }

            // Buff logic needs the move agent and animator holder before the data is created.
            CloneBuffLogic = new CloneBuffLogic(_moveAgent, GetComponent<IAnimatorHolder>());
            _unitAI = new UnitAI();
            _data = new UnitAIData(side, this, cloneTargetType, armor, weapons, killReward, _unitAI, _states, isLeader, _moveAgent, level);

            Data.OnDie += OnDie;

            // The clone wears its armour and carries its weapons; its death pays its kill reward.
            InitArmorAndWeaponLogic();
            _armorAndWeaponLogic.SetEquipment(armor, weapons, cloneTargetType);
            _moveAgent.Init(_collider);
            _moveAgent.UpdatePriority();
            _data.DetectRadius = _detectRadius;

            // The clone's bar over its head, shown once it is hit.
            var healthBar = CloneFactory.CreateEnemyHealthBar(_healthBarPoint, true, out _healthCanvas);
            _data.Health.Init(new HealthBarHolder(healthBar, _data.Health, _data.Health, true, false));

            _nameText.Init(_data.AutoNumber.ToString());

            CloneManager.Register(this);
            InitTriggerAnimator();
            _unitAI.SetDefaultState();
        }

        private void Update()
        {
            _unitAI.DoUpdate(Time.deltaTime);
        }

        private void OnDie(ITargetData from)
        {
            // The health marks the death after this first call, so a death raised again (by an attacker that
            // finds the clone dead) changes nothing.
            if (_data.IsDead)
                return;

            // Zero means no auto number was assigned, so there is nothing to release.
            if (_data.AutoNumber != 0)
            {
                GameEvents.KillDieCloneActions.OnGetCloneAutoNumber?.Invoke(_data.AutoNumber);
            }

            // A leader's death triggers its respawn and the revive tutorial instead of the
            // ordinary death event.
            if (_data.IsLeader)
            {
                CloneLeaderController.TryInstantiate(_data.CloneSide, transform.position);
                AdCrystalReviveTutorial.TryActivate(transform.position);
            }
            else
            {
                GameEvents.KillDieCloneActions.OnCloneDied?.Invoke(_data.CloneSide);
            }

            // The die state plays the death and removes the clone; one without it goes at once.
            _unitAI.SetDieState();

            if (_unitAI.CurrentActionType != UnitActionType.Die)
                Destroy(gameObject);
        }

        /// <summary>
        /// Teardown mirrors Init in reverse; _data is nulled last since earlier steps use it.
        /// </summary>
        protected override void Clear()
        {
            CloneManager.Unregister(this);
            _moveAgent.StopMove();

            _unitAI.ChangeState(UnitActionType.None);
            _data.SetEnemy(null);
            EnemyData.SetEnemy(null);
            _data.OnTeleportDestinationTypeChanged -= EnemyData.OnCloneTeleportDestinationTypeChanged;
            Data.OnDie -= OnDie;
            _data.Clear();

            _data = null;
        }

        /// <summary>
        /// Animation events reach the state that is listening, the attack state while it runs.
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
