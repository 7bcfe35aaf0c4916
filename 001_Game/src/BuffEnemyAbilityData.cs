/*
 * Ability data whose BuffAsset EnemyAbility.Use passes to EnemyBrain.AddBuff.
 */
using System;
using Game.Scripts.Buffs;

[Serializable]
public class BuffEnemyAbilityData : EnemyAbilityData
{
    public CloneBuffAsset BuffAsset;

    public override EnemyAbilityDataType Type => EnemyAbilityDataType.Buff;
}
