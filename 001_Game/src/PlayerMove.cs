using UnityEngine;
using Game.Scripts.Buildings;
using Game.Scripts.Clone;
using TestPlayerMovementPackage.Scripts.Player;

/// <summary>
/// Unity adds a Rigidbody automatically whenever this component is added, so one is always present
/// on the object.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class PlayerMove : MonoBehaviour, IPositionHolder, IGetPosition, IGetAttackPosition, ISetPosition
{
    public float StartSpeed;
    public AnimationCurve speedRunAnimationVersusSpeed;

    /// <summary>
    /// Smoothing time, in seconds, for turning toward a new heading. Smaller values turn faster and
    /// larger values feel heavier.
    /// </summary>
    [SerializeField] private float turnSmoothTime = 0.1f;
    [SerializeField] private Joystick joystick;

    private Rigidbody _rigidbody;
    private float _currentSpeed = 1.0f;
    private float turmSmoothVelocity;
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
        get { return null; }
    }

    public void AddCurrentSpeedInPercent(float baseSpeed, float percentChange)
    {
    }

    public bool IsMoving { get; private set; }

    public void Init(IAnimatorHolder animatorHolder, Rigidbody rigidbody, Collider collider,
        IGetCurrentAttackLogic currentAttackLogic)
    {
    }

    private void Update()
    {
    }

    private void TryUpdateRotation(Vector3 joystickDirection)
    {
    }

    private void UpdateRotation(Vector3 direction)
    {
    }

    /// <summary>
    /// FixedUpdate runs on the physics step, which suits Rigidbody changes. Update runs once per
    /// rendered frame, so the work split between the two matters.
    /// </summary>
    private void FixedUpdate()
    {
    }

    public void EnableOrDisableJoystickControl(bool isEnable)
    {
    }

    public void Validate()
    {
    }

    public void SetPosition(Vector3 position)
    {
    }

    public Vector3 GetPosition()
    {
        return Vector3.zero;
    }

    public Vector3 GetForward()
    {
        return Vector3.zero;
    }

    private void OnModeUpdated(GameMode mode)
    {
    }

    private void OnDestroy()
    {
    }

    public Vector3 GetAttackPosition(Vector3 from)
    {
        return Vector3.zero;
    }
}
