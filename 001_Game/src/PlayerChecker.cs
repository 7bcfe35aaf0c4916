using System;
using UnityEngine;

public class PlayerChecker : MonoBehaviour
{
    private Player _playerNeaby;
    public Action OnPlayerEnter;
    public Action OnPlayerExit;

    public Player PlayerNeaby { get => _playerNeaby; private set => _playerNeaby = value; }

    /// <summary>
    /// Only objects carrying a Player count; the last one to enter replaces any earlier one.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        var player = other.GetComponent<Player>();
        if (player == null)
            return;

        PlayerNeaby = player;
        OnPlayerEnter?.Invoke();
    }

    private void OnTriggerExit(Collider other)
    {
        var player = other.GetComponent<Player>();
        if (player == null)
            return;
        
        // Listeners run while PlayerNeaby still holds the leaving player; it is cleared
        // afterwards.
        OnPlayerExit?.Invoke();
        PlayerNeaby = null;
    }

    /// <summary>
    /// Starts with the given player inside, or keeps the one already inside for null, and
    /// replaces the enter and exit handlers.
    /// </summary>
    public void Init(Player player, Action onPlayerEnter, Action onPlayerExit = null)
    {
        PlayerNeaby = player ?? PlayerNeaby;
        OnPlayerEnter = onPlayerEnter;
        OnPlayerExit = onPlayerExit;
    }

    public void Clear() => PlayerNeaby = null;

    public bool HasPlayer() => PlayerNeaby != null;
}
