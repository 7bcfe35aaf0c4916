/*
 * Abstract ScriptableObject base for a quest: an id, an arena scene name, a finish text, mini
 * quests, enemy spawners for each side, reward spawning and ad buff buttons. QuestType is
 * abstract, so each concrete quest asset states its own kind.
 */
using System.Collections.Generic;
using Game.Scripts.Clone;
using Il2CppDummyDll;
using UnityEngine;

namespace Game.Scripts.Quests
{
	[Token(Token = "0x2000280")]
	public abstract class QuestAsset : ScriptableObject
	{
		public string Id;

		public string ArenaSceneName;

		public string FinishMatchText;

		public List<MiniQuestData> MiniQuestDatas;

		public List<EnemySpawnerData> EnemySpawnerDatas;

		public SpawnRewardsData SpawnRewardsDatas;

		public AdsBuffButtonDatas AdsBuffButtonDatas;

		[Token(Token = "0x170001DF")]
		public abstract QuestType QuestType { [Token(Token = "0x60010B6")] get; }
	}
}
