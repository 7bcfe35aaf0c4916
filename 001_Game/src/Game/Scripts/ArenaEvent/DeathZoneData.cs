/*
 * Serializable death zone settings that reuse DamageInRadiusData for the area damage and add
 * DamageInterval and DamageDelay timing values.
 */
using System;
using Il2CppDummyDll;

namespace Game.Scripts.ArenaEvent
{
	[Serializable]
	[Token(Token = "0x2000315")]
	public class DeathZoneData
	{
		public DamageInRadiusData DamageInRadiusData;

		public float DamageInterval;

		public float DamageDelay;
	}
}
