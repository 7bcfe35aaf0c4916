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
    
    public bool TryAdd(UnitData unitData, bool isForce)
    {
        return false;
    }

    private void Update()
    {
    }

    private void TryClear()
    {
    }

    public void TryRemove(UnitData data)
    {
    }
}
