using System;
using System.Collections;
using System.Collections.Generic;
using Control.Joystick.Scripts;
using GeneralPackage.Items.Scripts.PickUpItems;
using Save;
using UnityEngine;
using TestPlayerMovementPackage.Scripts.Enums;
using VoxelBusters.EssentialKit.Examples;
using Game.Scripts.Clone;
using Game.Scripts.Controllers;
using Game.Scripts.Clone.AI;
using Game.Scripts.Upgrades;
using GeneralPackage.Scripts.Inventory;
using RepeatableTypes;
using TestPlayerMovementPackage.Scripts.Player;
using Game.Data;
using UnityEngine.Events;

public class Player : Unit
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

    private PlayerData _data;
    public Transform ShowHealPoint => _showHealPoint;
    public Transform DronePoint => _dronePoints.SelectPoint(_cloneTargetType);
    public PickUpCollector Collector => _collector;
    public override UnitData Data => _data;
    public Vector3 WorldPosition => transform.position;
    public bool IsMoving => playerMove.IsMoving;
    public LinkedList<HealthRegenLogic> HealthRegenLogics => _healthRegenLogics;

    private Transform playerTransform;
    private Weapon _bonusWeapon;
    private LinkedList<HealthRegenLogic> _healthRegenLogics;

    public void Init()
    {
        playerTransform = transform;
        _healthRegenLogics = new LinkedList<HealthRegenLogic>();
        _data = new PlayerData(
            _dronePoints.SelectPoint(_cloneTargetType), _cloneTargetType, DataPathType.Developer);
        // The player always starts at full health, before the regen logic is added.
        _data.Health.Current.Value = _data.Health.Max.Value;
        AddHealthRegenLogic(new HealthRegenLogic(this));
        InitArmorAndWeapon();
        _health.OnDie += OnDie;
        GameEvents.PlayerSignals.OnEnableOrDisable += UpdateCollider;
        UpgradeController.Instance.OnUpgrade += OnUpgrade;
        // The agent stays off for the player; position is driven through the rigidbody and
        // playerMove.
        agent.enabled = false;
        playerMove.Init(this);
        // Syncs the rigidbody to the current transform position.
        _rigidbody.MovePosition(playerTransform.position);
        SetBonusWeapon(GameSettings.GetBonusWeapon());
    }
    
    private void Update()
    {
        float deltaTime = Time.deltaTime;
        UpdateHealthRegenLogics(deltaTime);
    }

    private void UpdateHealthRegenLogics(float deltaTime)
    {
        // Foreach over a LinkedList throws if the list changes mid-loop, so
        // HealthRegenLogic.Update must not add or remove entries.
        foreach (HealthRegenLogic healthRegenLogic in HealthRegenLogics)
        {
            if (healthRegenLogic != null)
                healthRegenLogic?.Update(deltaTime);
        }
    }

    private void FaceTarget(Vector3 target, bool useLerp)
    {
        if (useLerp)
        {
            Vector3 directionToTarget = target - playerTransform.position;

            // LookRotation needs a non-zero direction; when the target is at the player's
            // position, the rotation is left as it is.
            if (directionToTarget != Vector3.zero)
            {
                Quaternion rotation = Quaternion.LookRotation(directionToTarget);

                // At 60 fps the factor is 10 × 0.0167 ≈ 0.17, turning about a sixth of the
                // remaining angle per frame. At 0.1 s frames or longer it reaches 1 and snaps.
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
    /// Passing false does not turn control off at once. It turns control on for 1.3 seconds, then
    /// off.
    /// </summary>
    public void EnableOrDisableJoystickControl(bool isEnable)
    {
        if (isEnable == false)
        {
            // Each call starts its own coroutine, and every one of them ends by turning control
            // off.
            StartCoroutine(EnableJoystickControlCoroutine(1.3f));
        }
        else
        {
            playerMove.EnableOrDisableJoystickControl(enable: isEnable);
        }
    }

    public void SetParent(Transform parent = null)
    {
        transform.SetParent(parent);
    }

    public void MoveToPoint(Transform point)
    {
        _rigidbody.MovePosition(point.position);
    }

    public void SetBonusWeapon(Weapon weapon)
    {
        _bonusWeapon = weapon;
    }

    /// <summary>
    /// Death and respawn happen in this one call: the object is deactivated, then reactivated by
    /// RespawnAfterRobotBuff.
    /// </summary>
    private void OnDie(ITargetData from)
    {
        _data.Health.OnDied();
        agent.enabled = false;
        agent.EditorDisableAllAgentsAndObstacles();
        playerMove.OnRespawn();
        gameObject.SetActive(false);
        
        _health.OnDie -= OnDie;
        GameEvents.PlayerSignals.OnEnableOrDisable -= UpdateCollider;
        UpgradeController.Instance.OnUpgrade -= OnUpgrade;

        Respawn();
    }
    
    private void Respawn()
    {
        _data.Health.OnRespawn();
        // Moves the transform directly to the chapter spawn point, not through the rigidbody.
        playerTransform.position = GameSettings.GetSafeChapterInfo().PlayerSpawnPoint.transform.position;
        RespawnAfterRobotBuff();

        // The revive cost, in gems, is charged only without the robot buff.
        if (GameSettings.GetUseRobotBuff() == false)
        {
            GameEvents.PlayerSignals.OnRefreshStats?.Invoke();
            InventoryManager.Withdraw(InventoryManager.GemId, GlobalConstants.Game.CRYSTALS_FOR_REVIVE);
        }

        // Restores the scale and the normal animator controller, which Clear swaps for the robot
        // controller.
        playerTransform.localScale = Vector3.one;
        _animatorLink.Refresh();
        _animatorLink.Animator.runtimeAnimatorController = _runtimeAnimatorController;
    }
    
    private void RespawnAfterRobotBuff()
    {
        gameObject.SetActive(true);
        _healthView.Init(_data);
        _health.Init(_data.Health);
        if (GameSettings.IsChapterWithBoss())
            GameSettings.SetRestartPoint(progress => GameSettings.RestartPoint.width, ChangeRestartPoint.DIED_IN_BOSS_BATTLE);
    }

    protected override void UpdateCollider(bool enabled)
    {
        // Only the enabling case acts; a disable signal changes nothing here.
        if (enabled && _cache != null)
        {
            agent.enabled = false;
            _rigidbody.MovePosition(playerTransform.position);
        }
    }

    protected override void Clear()
    {
        _animatorLink.Animator.runtimeAnimatorController = _robotAnimatorController;
        GameEvents.PlayerSignals.OnEnableOrDisable -= UpdateCollider;
        UpgradeController.Instance.OnUpgrade -= OnUpgrade;
        
        base.Clear();
    }
    
    /// <summary>
    /// Any upgrade rebuilds the whole armour and weapon lists from saved data.
    /// </summary>
    private void OnUpgrade()
    {
        SetArmorAndWeapon();
    }
    
    protected override void InitArmorAndWeaponLogic()
    {
        SetArmorAndWeapon();
    }

    private void SetArmorAndWeapon()
    {
        List<ArmorEffect> armors = new List<ArmorEffect>();
        foreach (StatEffectArmor item in _data.Armor.GetArmor())
            armors.Add(new ArmorEffect(item.Id));
        _playerAttack.SetArmor(armors);
        _playerAttack.SetWeapons(GetWeapons());
    }
    
    private List<Weapon> GetWeapons()
    {
        List<Weapon> weapons = new List<Weapon>();
        foreach (ReactivePrefs<string> id in _data.UpgradesWeapons.GetEquippedItems())
            weapons.Add(Weapon.GetWeapon(id.Value, _healthEffectLogics));
        return weapons;
    }

    /// <summary>
    /// The argument is the wait in seconds, not a frame delta.
    /// </summary>
    private IEnumerator EnableJoystickControlCoroutine(float deltaTime)
    {
        playerMove.EnableOrDisableJoystickControl(true, true);
        
        yield return new WaitForSeconds(deltaTime);
        
        playerMove.EnableOrDisableJoystickControl(false);
    }

    public override void AttackAnim()
    {
        base.AttackAnim();
        _animatorLink.SetBool(AnimationData.Params.Attack, true);
    }

    public override void EndAttackAnim()
    {
        base.EndAttackAnim();
        _animatorLink.SetBool(AnimationData.Params.Attack, false);
    }
}
