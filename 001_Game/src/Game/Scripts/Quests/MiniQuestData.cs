/*
 * Serializable mini quest settings: a target count, a name and a reward.
 */
using System;
using Il2CppDummyDll;
using GeneralPackage.Scripts.Rewards;
using UnityEngine;

namespace Game.Scripts.Quests
{
	[Serializable]
	[Token(Token = "0x200027F")]
	public class MiniQuestData
	{
		public int TargetCount;

		public string Name;
		/// <summary>
		/// SerializeReference lets RewardData hold any subclass of it.
		/// </summary>
		[SerializeReference]
		public RewardData RewardData;
	}
}
