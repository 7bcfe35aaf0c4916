/*
 * Ability data that EnemyAbility.Use hands to EnemyBrain.SpawnBigClone, which instantiates Prefab
 * with Weapons and plays SpawnEffect.
 */
using System;
using System.Collections.Generic;
using Game.Scripts.Clone;
using UnityEngine;

[Serializable]
public class BigCloneEnemyAbilityData : EnemyAbilityData
{
    public Clone Prefab;
    public List<Game.Scripts.Upgrades.Weapon> Weapons;
    public ParticleSystem SpawnEffect;

    public override EnemyAbilityDataType Type => EnemyAbilityDataType.Clone;
}
