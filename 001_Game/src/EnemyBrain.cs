using Game.Scripts.Buffs;
using Game.Scripts.Clone;
using Game.Scripts.Upgrades;
using UnityEngine;

public class EnemyBrain
{
    public CloneSide CloneSide { get; private set; }
    /// <summary>
    /// Checks only the held asset; AddBuff also requires _state to be None.
    /// </summary>
    public bool CanAddBuff => _buffAsset == null;
    public Clone Leader { get; private set; }

    private enum EnemyBrainState
    {
        None,
        Buff,
    }
    private EnemyBrainState _state;
    private GeneralPackage.Scripts.Controllers.EnemySideData _sideData;
    private CloneBuffAsset _buffAsset;

    public void Init()
    {
        InitBuff();
    }

    public void DoUpdate(float deltaTime)
    {
        UpdateBuff();
    }

    public void AddBuff(CloneBuffAsset buffAsset)
    {
        // _buffAsset is never reset in this class, so only the first valid buff is accepted.
        if (_buffAsset != null)
        {
            Debug.LogWarning($"EnemyBrain for Side->{CloneSide.Side} trying to add buff asset but SideAsset->{_buffAsset.name} not null");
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
        // The old leader's custom weapon carries over only when OldLeader exists.
        Leader = EnemiesManager.Instance.CreateCloneByStage(prefab, Leader, CloneSide, CloneSide.OldLeader ? CloneSide.OldLeader.WeaponCtrl.CustomWeapon : null);
        effect.transform.parent = Leader.transform.parent;
        effect.transform.position = Leader.GetCloneBodyPosition();
        effect.Play();
    }

    public void SpawnBigClone(BigCloneEnemyAbilityData cloneAbilityData)
    {
        // Leader must be set, since the effect is placed at its body.
        var clone = EnemiesManager.Instance.CreateCloneByStage(cloneAbilityData.Prefab, Leader, CloneSide, cloneAbilityData.Weapons);
        // Adding to CloneSide.Clones puts the big clone in the list the cannon rule receives.
        CloneSide.Clones.Add(clone);
        cloneAbilityData.SpawnEffect.transform.parent = Leader.transform.parent;
        cloneAbilityData.SpawnEffect.transform.position = Leader.GetCloneBodyPosition();
        cloneAbilityData.SpawnEffect.Play();
    }

    private void InitBuff()
    {
        if (_state != EnemyBrainState.Buff) return;
    }

    private void ClearBuff()
    {
    }
    
    private void UpdateBuff()
    {
        if (_state != EnemyBrainState.Buff) return;
    }
}
