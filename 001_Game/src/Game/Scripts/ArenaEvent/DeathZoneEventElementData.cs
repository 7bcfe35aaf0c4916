/*
 * Bundles one death zone element: its damage settings, its movement settings and the DeathZone
 * prefab to create.
 */
using System;
using Il2CppDummyDll;

namespace Game.Scripts.ArenaEvent
{
	[Serializable]
	[Token(Token = "0x2000319")]
	public class DeathZoneEventElementData
	{
		public DeathZoneData DeathZoneData;

		public MoveDeathZoneData MoveDeathZoneData;

		public DeathZone Prefab;
	}
}
