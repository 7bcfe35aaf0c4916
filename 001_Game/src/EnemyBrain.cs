using System.Collections.Generic;
using System.Linq;
using Game.Scripts.Buffs;
using Game.Scripts.Clone;
using Game.Scripts.Upgrades;
using GeneralPackage.Scripts.Controllers;
using UnityEngine;

public class EnemyBrain
{
    public CloneSide CloneSide { get; private set; }
    /// <summary>
    /// Checks only the held asset; AddBuff also requires _state to be None.
    /// </summary>
    public bool CanAddBuff => _buffAsset == null;
    public Clone Leader { get; private set; }
    /// <summary>
    /// True while the side's leader is on the field; a dead leader is destroyed.
    /// </summary>
    public bool HasClone => Leader != null;
    /// <summary>
    /// A side uses abilities only while its leader is on the field.
    /// </summary>
    public bool CanUseAbility => HasClone;
    /// <summary>
    /// The side's living clones.
    /// </summary>
    public int CurrentCloneCount => CloneManager.GetClones().Count(clone => clone.Data.CloneSide == CloneSide);

    private enum EnemyBrainState
    {
        None,
        Buff,
    }
    private EnemyBrainState _state;
    private GeneralPackage.Scripts.Controllers.EnemySideData _sideData;
    private CloneBuffAsset _buffAsset;

    public EnemyBrain(Clone leader)
    {
        Leader = leader;
        CloneSide = leader.Data.CloneSide;
    }

    /// <summary>
    /// The brain works on the side's data shown at the match's start: its spawner takes the buffs.
    /// </summary>
    public void Init()
    {
        _sideData = StartBaseInfoController.IsAwake
            ? StartBaseInfoController.Instance.EnemySideDatas.Find(data => data.EnemySpawner.CloneSide == CloneSide)
            : null;
        InitBuff();
    }

    public void DoUpdate(float deltaTime)
    {
        // A leader brought back elsewhere (CloneLeaderController, at the old one's death) becomes
        // the side's leader, so the spawn logic does not bring a second one.
        if (Leader == null)
            Leader = CloneManager.GetClones().FirstOrDefault(clone => clone.AIData.IsLeader && clone.Data.CloneSide == CloneSide && clone.Data.IsDead == false);

        UpdateBuff();
    }

    public void AddBuff(CloneBuffAsset buffAsset)
    {
        // _buffAsset is never reset in this class, so only the first valid buff is accepted.
        if (_buffAsset != null)
        {
            Debug.LogWarning($"EnemyBrain for Side->{CloneSide} trying to add buff asset but SideAsset->{_buffAsset.name} not null");
            return;
        }

        if (_state != EnemyBrainState.None) return;

        if (buffAsset == null)
        {
            Debug.LogError("BuffAsset is null");
            return;
        }
        
        _buffAsset = buffAsset;
        ClearBuff();
        _state = EnemyBrainState.Buff;
    }

    public void SpawnCloneLeader(Clone prefab, ParticleSystem effect)
    {
        // The old leader's weapon carries over only when the old leader exists.
        Leader = CreateClone(prefab, Leader ? new List<Weapon> { Leader.Data.WeaponsHolder.CurrentWeapon } : null, true);
        effect.transform.parent = Leader.transform.parent;
        effect.transform.position = Leader.transform.position;
        effect.Play();
    }

    public void SpawnBigClone(BigCloneEnemyAbilityData cloneAbilityData)
    {
        // Leader must be set, since the effect is placed at its body.
        // Init registers the big clone with CloneManager, the list the cannon rule receives.
        CreateClone(cloneAbilityData.Prefab, cloneAbilityData.Weapons, false);
        cloneAbilityData.SpawnEffect.transform.parent = Leader.transform.parent;
        cloneAbilityData.SpawnEffect.transform.position = Leader.transform.position;
        cloneAbilityData.SpawnEffect.Play();
    }

    /// <summary>
    /// A clone of this side at the prefab's own place, with the side's leader stats; without
    /// weapons given it takes the leader's.
    /// </summary>
    private Clone CreateClone(Clone prefab, List<Weapon> weapons, bool isLeader)
    {
        var data = CloneLeaderController.GetLeaderSpawnData(CloneSide);
        var clone = Object.Instantiate(prefab);
        clone.Init(CloneSide, data.CloneTargetType, data.GetArmor(), weapons ?? data.GetWeapons(), data.TeleportDestinationType,
            isLeader, data.GetKillReward(), data.GetLevel());
        return clone;
    }

    /// <summary>
    /// The side's spawner gives the buff to the clones it spawns.
    /// </summary>
    private void InitBuff()
    {
        if (_state != EnemyBrainState.Buff) return;

        _sideData?.EnemySpawner.SetCloneBuffAsset(_buffAsset);
    }

    /// <summary>
    /// The side's spawner stops giving a buff.
    /// </summary>
    private void ClearBuff()
    {
        _sideData?.EnemySpawner.SetCloneBuffAsset(null);
    }
    
    private void UpdateBuff()
    {
        if (_state != EnemyBrainState.Buff) return;

        InitBuff();
    }
}
