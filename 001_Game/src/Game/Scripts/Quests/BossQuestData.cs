/*
 * Serializable boss quest settings: the boss name, its max HP, the Boss prefab, a spawn position,
 * armor, a list of weapons and a spawn effect.
 */
using System;
using System.Collections.Generic;
using GeneralPackage.Scripts.Controllers;
using Game.Scripts.Clone;
using Il2CppDummyDll;
using Game.Scripts.Upgrades;
using UnityEngine;

namespace Game.Scripts.Quests
{
	[Serializable]
	[Token(Token = "0x200027D")]
	public class BossQuestData
	{
		public string Name;

		public float MaxHp;

		public Clone.Boss Prefab;

		public Vector3 SpawnPosition;

		public Armor Armor;

		public List<Weapon> Weapons;

		public CustomEffect SpawnEffect;
	}
}
