/*
 * Drives the player unit. Init builds its PlayerData, health bar, equipment from the upgrade
 * controller, movement, attack and one health-regeneration logic, and must run before Update,
 * which advances every regen logic each frame. Death deactivates the object, drops its event
 * subscriptions and counts the death for map conditions. A respawn is scheduled a frame later at a
 * fixed point, where subscriptions are restored and gems are charged unless the robot buff is
 * active. Upgrades re-equip armor and weapons, and Clear swaps in the robot animator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GeneralPackage.Items.Scripts.PickUpItems;
using UnityEngine;
using UnityEngine.AI;
using Game.Scripts.Clone;
using GeneralPackage.Buildings.Main.Scripts;
using Game.Scripts.Controllers;
using Game.Scripts.Clone.AI;
using Game.Scripts.Upgrades;
using Game.Scripts.Buffs;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.Coroutine_;
using TestPlayerMovementPackage.Scripts.Player;

public class Player : Unit, ICanRegen
{
    [SerializeField] private Rigidbody _rigidbody;
    [SerializeField] private ReturnToFloorController returnToFloorController;
    [SerializeField] private PlayerMove playerMove;
    [SerializeField] private PickUpCollector _collector;
    [SerializeField] private PlayerAttack _playerAttack;
    [SerializeField] private CloneTargetType _cloneTargetType;
    [SerializeField] private Transform _showHealPoint;
    [SerializeField] private PointsHolder _dronePoints;
    [SerializeField] private RuntimeAnimatorController _runtimeAnimatorController;
    [SerializeField] private RuntimeAnimatorController _robotAnimatorController;
    [SerializeField] private NavMeshAgent _agent;
    [SerializeField] private Animator _animator;
    [SerializeField] private RegenData _regenData;
    [SerializeField] private Transform _respawnPoint;
    /// <summary>
    /// Gems withdrawn on each respawn taken without the robot buff.
    /// </summary>
    [SerializeField] private int _reviveGemCost;

    private const string AttackAnimParam = "Attack";

    private PlayerData _data;
    private HealthView _healthView;
    public Transform ShowHealPoint => _showHealPoint;
    /// <summary>
    /// Calls GetNextPoint on every read instead of keeping one point.
    /// </summary>
    public Transform DronePoint => _dronePoints.GetNextPoint();
    public PickUpCollector Collector => _collector;
    public override UnitData Data => _data;
    public Vector3 WorldPosition => transform.position;
    public bool IsMoving => playerMove.IsMoving;
    public LinkedList<HealthRegenLogic> HealthRegenLogics => _healthRegenLogics;

    private Transform playerTransform;
    private Weapon _bonusWeapon;
    /// <summary>
    /// Null until Init creates it, and Update iterates it every frame, so Init must come first.
    /// </summary>
    private LinkedList<HealthRegenLogic> _healthRegenLogics;

    public void Init()
    {
        playerTransform = transform;
        _healthRegenLogics = new LinkedList<HealthRegenLogic>();
        // Data must exist before the equipment step below, which writes armor and weapons into it;
        // it is built with the first drone point.
        _data = new PlayerData(playerMove, _dronePoints.GetNextPoint(), _cloneTargetType);
        InitArmorAndWeaponLogic();
        _healthView = new HealthView(_healthBarPoint);
        _healthView.Init(_data);
        _data.Health.RespawnWithMaxHp();
        AddHealthRegenLogic(new HealthRegenLogic(this));
        _data.OnDie += OnDie;
        GameEvents.PlayerSignals.OnEnableOrDisable += UpdateCollider;
        UpgradeController.Instance.OnUpgrade += OnUpgrade;
        // Movement goes through the rigidbody, so the navigation agent stays off; UpdateCollider
        // and OnDie switch it off again.
        _agent.enabled = false;
        playerMove.Init(_armorAndWeaponLogic, _rigidbody, _collider, _playerAttack);
        // Re-sends the current position through the rigidbody so physics starts where the
        // transform is.
        _rigidbody.MovePosition(playerTransform.position);
        _playerAttack.Init(_data, _armorAndWeaponLogic);
        returnToFloorController.Init(this, null);
    }
    
    private void Update()
    {
        float deltaTime = Time.deltaTime;
        UpdateHealthRegenLogics(deltaTime);
    }

    private void UpdateHealthRegenLogics(float deltaTime)
    {
        foreach (HealthRegenLogic healthRegenLogic in HealthRegenLogics)
        {
            // Null entries in the list are skipped rather than updated.
            if (healthRegenLogic != null)
                healthRegenLogic?.DoUpdate(deltaTime);
        }
    }

    /// <summary>
    /// Regen runs against the player's health and teleport destination, at the heal point.
    /// </summary>
    private void AddHealthRegenLogic(HealthRegenLogic healthRegenLogic)
    {
        healthRegenLogic.Init(_data.Health, _data, _regenData, this, _showHealPoint);
        _healthRegenLogics.AddLast(healthRegenLogic);
    }

    /// <summary>
    /// Only a player present in the scene regenerates; a dead one is switched off.
    /// </summary>
    public bool CanRegen() => gameObject.activeInHierarchy;

    /// <summary>
    /// With useLerp the turn is eased, each frame moving a 10 × deltaTime fraction toward the
    /// target rotation, about a sixth at 60 frames per second (10 × 0.0167). A target at the
    /// player's own position is skipped, since LookRotation has no direction to use. Without
    /// useLerp the turn is instant.
    /// </summary>
    private void FaceTarget(Vector3 target, bool useLerp)
    {
        if (useLerp)
        {
            Vector3 directionToTarget = target - playerTransform.position;

            if (directionToTarget != Vector3.zero)
            {
                Quaternion rotation = Quaternion.LookRotation(directionToTarget);

                playerTransform.rotation = Quaternion.Lerp(
                    playerTransform.rotation,
                    rotation,
                    10 * Time.deltaTime);
            }
        }
        else
        {
            playerTransform.LookAt(target);
        }
    }

    /// <summary>
    /// A false argument passes true to PlayerMove at once and false 1.3 seconds later through the
    /// coroutine; true is passed straight through.
    /// </summary>
    public void EnableOrDisableJoystickControl(bool isEnable)
    {
        if (isEnable == false)
        {
            StartCoroutine(EnableJoystickControlCoroutine(1.3f));
        }
        else
        {
            playerMove.EnableOrDisableJoystickControl(isEnable);
        }
    }

    public void SetParent(Transform parent = null)
    {
        transform.SetParent(parent);
    }

    /// <summary>
    /// Goes through the rigidbody, so the move is applied with the physics update.
    /// </summary>
    public void MoveToPoint(Transform point)
    {
        _rigidbody.MovePosition(point.position);
    }

    public void SetBonusWeapon(Weapon weapon)
    {
        _bonusWeapon = weapon;
    }

    /// <summary>
    /// The object is deactivated at once, and reactivated by RespawnAfterRobotBuff once the death is
    /// over.
    /// </summary>
    private void OnDie(ITargetData from)
    {
        _agent.enabled = false;
        gameObject.SetActive(false);
        
        _data.OnDie -= OnDie;
        GameEvents.PlayerSignals.OnEnableOrDisable -= UpdateCollider;
        UpgradeController.Instance.OnUpgrade -= OnUpgrade;

        // The player's own deaths in the match may lose the map (ReachedDeathCountConditionData).
        GeneralPackage.SaveManager.GameState.MatchState.PlayerDeaths++;
        MapManagerPackage.Scripts.Conditions.ConditionManager.UpdateCondition();

        // Started through CoroutineController because this object is now inactive, and Unity does
        // not run coroutines on an inactive object.
        CoroutineController.Start(RespawnAfterDeath());
    }

    /// <summary>
    /// Health lets go of its listeners and marks the death only after they have all run, so the
    /// respawn waits for the next frame.
    /// </summary>
    private IEnumerator RespawnAfterDeath()
    {
        yield return null;
        Respawn();
    }
    
    private void Respawn()
    {
        // Moves the transform directly to the respawn point, not through the rigidbody.
        playerTransform.position = _respawnPoint.position;
        RespawnAfterRobotBuff();

        // The revive cost, in gems, is charged only without the robot buff.
        if (BuffController.Instance.HasBuffByType(typeof(RobotBuffAsset)) == false)
        {
            GameEvents.PlayerSignals.OnRefreshStats?.Invoke();
            InventoryManager.Withdraw(InventoryManager.GemId, _reviveGemCost);
        }

        // Scale goes back to one and the normal animator controller replaces the robot controller
        // that Clear sets.
        playerTransform.localScale = Vector3.one;
        _animator.runtimeAnimatorController = _runtimeAnimatorController;
    }
    
    /// <summary>
    /// Does the reactivation, health-bar rebinding and data respawn without moving the player or
    /// charging gems; Respawn adds those steps.
    /// </summary>
    private void RespawnAfterRobotBuff()
    {
        gameObject.SetActive(true);
        _healthView.Init(_data);
        _data.Respawn();

        // OnDie let go of these; the next death is handled like the first.
        _data.OnDie += OnDie;
        GameEvents.PlayerSignals.OnEnableOrDisable += UpdateCollider;
        UpgradeController.Instance.OnUpgrade += OnUpgrade;
    }

    /// <summary>
    /// Only the enable case acts, keeping the agent off and syncing the rigidbody to the transform;
    /// it does nothing before Init, while playerTransform is still null.
    /// </summary>
    protected override void UpdateCollider(bool enabled)
    {
        if (enabled && playerTransform != null)
        {
            _agent.enabled = false;
            _rigidbody.MovePosition(playerTransform.position);
        }
    }

    /// <summary>
    /// Puts the robot animator in place and drops the signal and upgrade subscriptions before the
    /// base cleanup; Respawn puts the normal controller back.
    /// </summary>
    protected override void Clear()
    {
        _animator.runtimeAnimatorController = _robotAnimatorController;
        GameEvents.PlayerSignals.OnEnableOrDisable -= UpdateCollider;
        UpgradeController.Instance.OnUpgrade -= OnUpgrade;
        
        base.Clear();
    }
    
    private void OnUpgrade()
    {
        SetArmorAndWeapon();
    }
    
    /// <summary>
    /// Reached from Init after _data exists; the base sets up the logic and the override then
    /// equips the current upgrades.
    /// </summary>
    protected override void InitArmorAndWeaponLogic()
    {
        base.InitArmorAndWeaponLogic();
        SetArmorAndWeapon();
    }

    private void SetArmorAndWeapon()
    {
        // Both the data and the armor-weapon logic get the current armor and weapons, and
        // GetWeapons asks the upgrade controller again for each.
        _data.SetArmorAndWeapons(UpgradeController.Instance.GetCurrentArmor(), GetWeapons());
        _armorAndWeaponLogic.SetEquipment(UpgradeController.Instance.GetCurrentArmor(), GetWeapons(), _cloneTargetType);
    }
    
    private List<Weapon> GetWeapons()
    {
        return UpgradeController.Instance.GetCurrentWeapons();
    }

    private IEnumerator EnableJoystickControlCoroutine(float waitTime)
    {
        playerMove.EnableOrDisableJoystickControl(true);
        
        yield return new WaitForSeconds(waitTime);
        
        playerMove.EnableOrDisableJoystickControl(false);
    }

    /// <summary>
    /// Sets the animator's Attack bool and forwards to PlayerAttack; EndAttackAnim clears it the
    /// same way.
    /// </summary>
    public override void AttackAnim()
    {
        base.AttackAnim();
        _animator.SetBool(AttackAnimParam, true);
        _playerAttack.AttackAnim();
    }

    public override void EndAttackAnim()
    {
        base.EndAttackAnim();
        _animator.SetBool(AttackAnimParam, false);
        _playerAttack.EndAttackAnim();
    }
}
