/*
 * Serializable settings for one spawn holder: the Clone prefab, its target kinds, a clone cap, a
 * first spawn time, an unlock condition and the list of spawn steps.
 */
using System;
using System.Collections.Generic;
using Il2CppDummyDll;
using MapManagerPackage.Scripts.Conditions;
using UnityEngine;

namespace Game.Scripts.Clone
{
	[Serializable]
	[Token(Token = "0x200029B")]
	public class EnemySpawnHolderData
	{
		public Clone Prefab;

		/// <summary>
		/// CloneTargetType is a flags enum, so one holder may name several target kinds at once.
		/// </summary>
		public CloneTargetType CloneTargetType;

		public int MaxCloneCount;

		public float FirstSpawnTime;
		[SerializeReference]
		public ConditionData UnlockSpawnConditionData;

		public List<EnemySpawnData> SpawnDatas;
	}
}
