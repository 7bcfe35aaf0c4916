/*
 * Serializable settings for one enemy spawn step: an unlock condition, a spawn time, a weapon, new
 * HP, a kill armor reward and a level.
 */
using System;
using Game.Scripts.Upgrades;
using Il2CppDummyDll;
using MapManagerPackage.Scripts.Conditions;
using UnityEngine;

namespace Game.Scripts.Clone
{
	[Serializable]
	[Token(Token = "0x2000296")]
	public class EnemySpawnData
	{
		/// <summary>
		/// SerializeReference lets this field hold any ConditionData subclass.
		/// </summary>
		[SerializeReference]
		public ConditionData UnlockConditionData;

		public float SpawnTime;

		public Weapon Weapon;

		public float NewHp;

		public double NewKillArmorReward;

		public int Level;
	}
}
