/*
 * Puts the player back at a fixed point whenever its height drops below FloorYCoord. The check
 * runs each frame once Init has been called.
 */
using Game.Scripts.Buildings;
using UnityEngine;

public class ReturnToFloorController : MonoBehaviour
{
    [SerializeField] private float FloorYCoord;

    private Player _player;
    private Vector3 _returnToFloorPoint;
    private bool _isInit;

    public void Init(Player player, Vector3? returnToFloorPoint)
    {
        _player = player;
        // Without a point the player goes back to where it stood at Init.
        _returnToFloorPoint = returnToFloorPoint ?? player.transform.position;
        _isInit = true;
    }

    private void Update()
    {
        // Before Init there is no player, so nothing is checked.
        if (_isInit)
            TryReturnToFloor();
    }

    private bool IsUnderFloor()
    {
        // The test is strict, so a player exactly at FloorYCoord stays where it is.
        return _player.transform.position.y < FloorYCoord;
    }

    private void TryReturnToFloor()
    {
        if (IsUnderFloor())
            _player.transform.position = _returnToFloorPoint;
    }
}
