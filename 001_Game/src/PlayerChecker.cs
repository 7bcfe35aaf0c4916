using System;
using UnityEngine;

public class PlayerChecker : MonoBehaviour
{
    private Player _playerNearby;
    public Action OnPlayerEnter;
    public Action OnPlayerExit;

    public Player PlayerNearby { get => _playerNearby; private set => _playerNearby = value; }

    /// <summary>
    /// Only objects carrying a Player count; the last one to enter replaces any earlier one.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        var player = other.GetComponent<Player>();
        if (player == null)
            return;

        PlayerNearby = player;
        OnPlayerEnter?.Invoke();
    }

    private void OnTriggerExit(Collider other)
    {
        var player = other.GetComponent<Player>();
        if (player == null)
            return;
        
        // Listeners run while PlayerNearby still holds the leaving player; it is cleared
        // afterwards.
        OnPlayerExit?.Invoke();
        PlayerNearby = null;
    }

    /// <summary>
    /// Starts with the given player inside, or keeps the one already inside for null, and
    /// replaces the enter and exit handlers.
    /// </summary>
    public void Init(Player player, Action onPlayerEnter, Action onPlayerExit = null)
    {
        PlayerNearby = player ?? PlayerNearby;
        OnPlayerEnter = onPlayerEnter;
        OnPlayerExit = onPlayerExit;
    }

    public void Clear() => PlayerNearby = null;

    public bool HasPlayer() => PlayerNearby != null;
}
