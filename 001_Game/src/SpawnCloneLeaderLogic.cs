/*
 * Periodically gives one enemy side without a leader a chance to spawn a new one. DoUpdate counts
 * down the cooldown from the spawn data, then TrySpawn picks a random brain without a clone and
 * rolls against that side's probability.
 */
using Game.Scripts.Clone;
using System.Collections.Generic;
using System.Linq;
using GeneralPackage.Scripts.Common.Pool;

public class SpawnCloneLeaderLogic
{
    private SpawnCloneLeadersData _spawnData;
    private List<EnemyBrain> _brains;
    
    private float _timeToTrySpawn;
    private bool _isInit;


    public void Init(SpawnCloneLeadersData spawnData, List<EnemyBrain> brains)
    {
        _brains = brains;
        _isInit = true;
        _spawnData = spawnData;
    }

    public void DoUpdate(float deltaTime)
    {
        if (!_isInit)
            return;

        // This uses the same countdown as the ability timer: with a 2 s cooldown and 0.5 s frames,
        // tries come every 5 frames.
        if (_timeToTrySpawn > 0)
        {
            _timeToTrySpawn -= deltaTime;
            return;
        }

        _timeToTrySpawn = _spawnData.CooldawnTrySpawn;
        TrySpawn();
    }

    private void TrySpawn()
    {
        var notSpawnedBrains = _brains.Where(i => !i.HasClone).ToList();
        // Every side already has a leader, so there is nothing to spawn this round.
        if (notSpawnedBrains.Count <= 0)
            return;

        var brain = notSpawnedBrains[UnityEngine.Random.Range(0, notSpawnedBrains.Count)];
        var probability = _spawnData.GetCloneSideProbability(brain.CloneSide);
        
        // A roll at or below the side's Probability (a percent, 0 to 100) brings a new leader;
        // otherwise the side waits for the next try.
        if (UnityEngine.Random.value * 100 <= probability.Probability)
        {
            brain.SpawnCloneLeader(_spawnData.Prefab, _spawnData.SpawnEffect);
        }

    }
}
