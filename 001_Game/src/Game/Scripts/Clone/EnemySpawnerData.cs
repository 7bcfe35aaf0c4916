/*
 * Groups spawn holder settings under one CloneSide, so each entry describes the enemies of a
 * single side.
 */
using System;
using System.Collections.Generic;
using Il2CppDummyDll;

namespace Game.Scripts.Clone
{
	[Serializable]
	[Token(Token = "0x2000299")]
	public class EnemySpawnerData
	{
		public CloneSide CloneSide;

		public List<EnemySpawnHolderData> SpawnHolderDatas;
	}
}
