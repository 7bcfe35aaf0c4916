/*
 * Drives the enemy leaders. Init builds a brain for every living leader clone, the weighted
 * abilities from their data, a condition gate and the leader-respawn logic. Once the activation
 * conditions are ready, each frame updates every brain, counts down an ability timer and ticks the
 * respawn logic. When the timer expires, one ready ability is picked by weight and used on the
 * brain with the fewest current clones among those that can use abilities. Init must run before
 * the first Update, because the availability check reads the subscriber that Init creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Scripts.Clone;
using GeneralPackage.Scripts.Common.Pool;
using GeneralPackage.Scripts.Common.Singleton;
using GeneralPackage.Scripts.Common.WeightRandom;
using MapManagerPackage.Scripts.Conditions;
using UnityEngine;
using Random = UnityEngine.Random;

public class EnemyBrainController : Singleton<EnemyBrainController>
{
    [SerializeField] private float _cooldawnUseAbility;
    [SerializeField] private SpawnCloneLeadersData _spawnCloneLeadersData;
    [SerializeReference] private List<ConditionData> _activateConditions;
    [SerializeReference] private List<EnemyAbilityData> _abilityDatas;
    
    private List<EnemyAbility> _abilities;
    private Dictionary<CloneSide, EnemyBrain> _brains;
    private ConditionSubscriber _conditionSubscriber;
    private SpawnCloneLeaderLogic _spawnCloneLeaderLogic;

    private float _timeToTryUseAbility;
    private bool _isInit;
    private bool IsAvailable => _conditionSubscriber.IsReady;

    public void Init()
    {
        _isInit = true;
        _conditionSubscriber = new ConditionSubscriber();
        _conditionSubscriber.Init(_activateConditions);
        
        _abilities = _abilityDatas.Select(abilityData => new EnemyAbility(abilityData)).ToList();
        // One brain per CloneSide; ToDictionary throws if two living leaders share a side.
        _brains = CloneManager.GetClones()
            .Where(clone => clone.AIData.IsLeader)
            .ToDictionary(leader => leader.Data.CloneSide, leader => new EnemyBrain(leader));
        foreach (var brain in _brains.Values)
            brain.Init();
        _spawnCloneLeaderLogic = new SpawnCloneLeaderLogic();
        // The respawn logic gets its own list of the same brains, so clearing the dictionary later
        // does not empty that list.
        _spawnCloneLeaderLogic.Init(_spawnCloneLeadersData, _brains.Values.ToList());
    }

    private void OnDestroy()
    {
        if (!_isInit)
            return;

        _abilities?.ForEach(ability => ability.Clear());
        _abilities?.Clear();
        _brains?.Clear();
        _conditionSubscriber.Clear();
    }

    private void Update()
    {
        if (!IsAvailable)
            return;

        var deltaTime = IsAvailable ? Time.deltaTime : 0;

        UpdateBrains(deltaTime);
        UpdateUseAbility(deltaTime);
        _spawnCloneLeaderLogic.DoUpdate(deltaTime);
    }

    private void UpdateBrains(float deltaTime)
    {
        foreach (var brain in _brains.Values)
        {
            brain?.DoUpdate(deltaTime);
        }
    }

    private void UpdateUseAbility(float deltaTime)
    {
        // The first call finds the timer at zero and tries at once. After that, a try comes when
        // the timer is at zero or below. With a 3 s cooldown and 1 s frames, tries come every 4
        // frames, and any leftover negative time is dropped.
        if (_timeToTryUseAbility > 0)
        {
            _timeToTryUseAbility -= deltaTime;
            return;
        }

        _timeToTryUseAbility = _cooldawnUseAbility;
        TryUseRandomAbility();
    }

    private void TryUseRandomAbility()
    {
        var ability = GetRandomAbility();
        // When no ability is ready, nothing is used until the next cooldown ends.
        if (ability == null)
            return;

        var brain = GetEnemyWithMinCloneCount();
        if (brain == null)
            return;
        
        ability.Use(brain);
    }

    /// <summary>
    /// Picks one of the ready abilities in proportion to its weight; null when none is ready.
    /// </summary>
    private EnemyAbility GetRandomAbility()
    {
        var weightRandom = new WeightRandom<EnemyAbility>();
        weightRandom.AddElementsRange(_abilities.Where(item => item.IsReady), item => item.GetWeight);
        
        return weightRandom.GetRandomElements(1).FirstOrDefault();
    }

    private EnemyBrain GetEnemyWithMinCloneCount()
    {
        // Only brains whose CanUseAbility is true compete, and if there are none there is no
        // target this round.
        var dictionary = _brains.Where(i => i.Value.CanUseAbility).ToDictionary(i => i.Key, i => i.Value);
        if (dictionary.Count <= 0)
            return null;

        // Ties are broken at random: if the sides hold 2, 2 and 5 clones, each of the two sides
        // with 2 has a 1 in 2 chance.
        var minCount = dictionary.Min(t => t.Value.CurrentCloneCount);
        var listWithMin = dictionary.Where(pair => pair.Value.CurrentCloneCount == minCount).ToList();
        var random = Random.Range(0, listWithMin.Count);

        return listWithMin[random].Value;
    }
}
