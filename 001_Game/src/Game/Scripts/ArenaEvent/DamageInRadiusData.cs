/*
 * Serializable settings for damage dealt in an area: a radius, a damage amount, the CloneSide it
 * comes from, and a text to show.
 */
using System;
using Game.Scripts.Clone;
using Game.Scripts.Upgrades;
using Il2CppDummyDll;

namespace Game.Scripts.ArenaEvent
{
	[Serializable]
	[Token(Token = "0x2000313")]
	public class DamageInRadiusData
	{
		public float Radius;

		public float Damage;

		public CloneSide FromSide;

		public string DamageText;
	}
}
