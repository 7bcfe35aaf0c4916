/*
 * Serializable illness zone settings: a damage amount, a DamageInterval value and the CloneSide
 * the damage comes from.
 */
using System;
using Game.Scripts.Clone;
using Il2CppDummyDll;

namespace Game.Scripts.ArenaEvent
{
	[Serializable]
	[Token(Token = "0x200031C")]
	public class IllnessZoneData
	{
		public float Damage;

		public float DamageInterval;

		public CloneSide FromSide;
	}
}
