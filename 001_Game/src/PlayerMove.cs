/*
 * Drives the player from a joystick through its Rigidbody. Update reads the stick, decides
 * IsMoving and turns the body, and FixedUpdate then moves it by the stored input. Init hands in
 * the rigidbody, collider and attack logic that these methods use, so it must run before them.
 * Init also ties movement to the game mode through a static event, which OnDestroy unsubscribes.
 */
using UnityEngine;
using Game.Scripts.Buildings;
using Game.Scripts.Clone;
using TestPlayerMovementPackage.Scripts.Player;

[RequireComponent(typeof(Rigidbody))]
public class PlayerMove : MonoBehaviour, IPositionHolder, IGetPosition, IGetAttackPosition, ISetPosition
{
    public float StartSpeed;
    public AnimationCurve speedRunAnimationVersusSpeed;

    [SerializeField] private float turnSmoothTime = 0.1f;
    [SerializeField] private Joystick joystick;

    private Rigidbody _rigidbody;
    private float _currentSpeed = 1.0f;
    private float turnSmoothVelocity;
    private bool _isHideTutorialMove = false;
    private bool canMove = true;
    private bool ok;

    private Transform _moveTransform;

    private IAnimatorHolder _animatorHolder;
    private Collider _collider;

    private bool _controlByJoystick = true;
    private IGetCurrentAttackLogic _getCurrentAttackLogic;
    private Vector3 _input;

    public Transform GetTransform
    {
        get { return transform; }
    }

    public void AddCurrentSpeedInPercent(float baseSpeed, float percentChange)
    {
        // percentChange is a fraction of baseSpeed, and the result replaces the current speed:
        // base 5 with 0.2 gives 6, and with -0.5 gives 2.5.
        _currentSpeed = baseSpeed + baseSpeed * percentChange;
    }

    public bool IsMoving { get; private set; }

    public void Init(IAnimatorHolder animatorHolder, Rigidbody rigidbody, Collider collider,
        IGetCurrentAttackLogic currentAttackLogic)
    {
        _animatorHolder = animatorHolder;
        _rigidbody = rigidbody;
        _collider = collider;
        _getCurrentAttackLogic = currentAttackLogic;
        _moveTransform = transform;
        _currentSpeed = StartSpeed;

        // Moves only in Play, the mode at hand included.
        OnModeUpdated(GameModeManager.Mode);
        GameModeManager.OnModeUpdated += OnModeUpdated;
    }

    private void Update()
    {
        _input = new Vector3(joystick.Horizontal, 0, joystick.Vertical);
        // Moving needs Play mode, joystick control and a nonzero stick; FixedUpdate moves the body
        // only on this flag.
        IsMoving = canMove && _controlByJoystick && _input != Vector3.zero;

        TryUpdateRotation(_input);
    }

    /// <summary>
    /// Faces the way it moves; standing, it faces the attack's first target where the attack lets it turn.
    /// </summary>
    private void TryUpdateRotation(Vector3 joystickDirection)
    {
        if (IsMoving)
        {
            UpdateRotation(joystickDirection);
            return;
        }

        var logic = _getCurrentAttackLogic.Logic;
        // Idle turning needs an attack that allows it and has targets; only the first target is
        // faced.
        if (logic != null && logic.CanRotateUnitInIdle && logic.TryGetPossibleTargets(out var targets))
            UpdateRotation(targets[0].PositionHolder.GetPosition() - _moveTransform.position);
    }

    private void UpdateRotation(Vector3 direction)
    {
        // Yaw is measured from +Z toward +X, so input (1,0,0) gives 90 degrees and (0,0,1) gives
        // 0.
        var targetAngle = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
        // SmoothDampAngle eases across the 0/360 wrap over about turnSmoothTime, carrying the turn
        // speed in turnSmoothVelocity between frames.
        var angle = Mathf.SmoothDampAngle(_moveTransform.eulerAngles.y, targetAngle, ref turnSmoothVelocity, turnSmoothTime);
        _moveTransform.rotation = Quaternion.Euler(0, angle, 0);
    }

    private void FixedUpdate()
    {
        if (!IsMoving)
            return;

        // The step grows with stick deflection: length 1 at speed 5 with a 0.02 fixed step moves
        // 0.1 units.
        _rigidbody.MovePosition(_rigidbody.position + _input * (_currentSpeed * Time.fixedDeltaTime));
    }

    public void EnableOrDisableJoystickControl(bool isEnable)
    {
        _controlByJoystick = isEnable;
    }

    /// <summary>
    /// Stops a move that is no longer allowed.
    /// </summary>
    public void Validate()
    {
        // This only ever clears the flag; Update sets it again from the stick each frame.
        if (!canMove || !_controlByJoystick)
            IsMoving = false;
    }

    public void SetPosition(Vector3 position)
    {
        _rigidbody.MovePosition(position);
    }

    public Vector3 GetPosition()
    {
        return transform.position;
    }

    public Vector3 GetForward()
    {
        return transform.forward;
    }

    private void OnModeUpdated(GameMode mode)
    {
        // Every mode other than Play blocks movement at once.
        canMove = mode == GameMode.Play;
        Validate();
    }

    private void OnDestroy()
    {
        GameModeManager.OnModeUpdated -= OnModeUpdated;
    }

    public Vector3 GetAttackPosition(Vector3 from)
    {
        // Nearest point on the collider to from, which is from itself when it lies inside.
        return _collider.ClosestPoint(from);
    }
}
