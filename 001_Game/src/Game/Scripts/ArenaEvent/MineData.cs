/*
 * Serializable mine settings: area damage from DamageInRadiusData plus an ActivateTime value.
 */
using System;
using Il2CppDummyDll;

namespace Game.Scripts.ArenaEvent
{
	[Serializable]
	[Token(Token = "0x200031F")]
	public class MineData
	{
		public DamageInRadiusData DamageInRadiusData;

		public float ActivateTime;
	}
}
