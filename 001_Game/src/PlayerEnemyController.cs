using System.Collections.Generic;
using UnityEngine;
using Game.Scripts.Clone.AI;
using GeneralPackage.Scripts.Common.Singleton;

public class PlayerEnemyController : Singleton<PlayerEnemyController>
{
    /// <summary>
    /// Upper bound on how many enemies may attack the player at the same time. It is editable in
    /// the inspector.
    /// </summary>
    [SerializeField] private int _maxAttackEnemyCount = 2;
    private LinkedList<UnitData> _enemies = new();
    
    /// <summary>
    /// Admits a unit already attacking the player, one more while fewer than the max do, or any
    /// when forced.
    /// </summary>
    public bool TryAdd(UnitData unitData, bool isForce)
    {
        if (_enemies.Contains(unitData))
            return true;

        if (_enemies.Count >= _maxAttackEnemyCount && isForce == false)
            return false;

        _enemies.AddLast(unitData);
        return true;
    }

    private void Update()
    {
        TryClear();
    }

    /// <summary>
    /// Dead units, and units whose enemy is no longer the player, give up their place.
    /// </summary>
    private void TryClear()
    {
        var node = _enemies.First;

        while (node != null)
        {
            var next = node.Next;

            if (node.Value.IsDead || node.Value.EnemyData.Enemy is PlayerData == false)
                _enemies.Remove(node);

            node = next;
        }
    }

    public void TryRemove(UnitData data)
    {
        _enemies.Remove(data);
    }
}
