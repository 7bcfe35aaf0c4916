using Game.Scripts.Buildings;
using UnityEngine;

public class ReturnToFloorController : MonoBehaviour
{
    /// <summary>
    /// World height that serves as the floor level. It is set in the inspector.
    /// </summary>
    [SerializeField] private float FloorYCoord;

    private Player _player;
    private Vector3 _returnToFloorPoint;
    private bool _isInit;

    /// <summary>
    /// The return point is nullable, so callers may pass null when they have no specific point.
    /// </summary>
    public void Init(Player player, Vector3? returnToFloorPoint)
    {
    }

    private void Update()
    {
    }

    private bool IsUnderFloor()
    {
        return false;
    }

    private void TryReturnToFloor()
    {
    }
}
