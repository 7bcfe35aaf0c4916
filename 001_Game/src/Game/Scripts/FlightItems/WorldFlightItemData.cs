/*
 * Serializable settings for items flying in the world: a height, a flight time, a quantity factor,
 * a cap on items at one time and a spawn delay.
 */
using System;
using Il2CppDummyDll;

namespace Game.Scripts.FlightItems
{
	[Serializable]
	[Token(Token = "0x200024E")]
	public class WorldFlightItemData
	{
		public float Height;

		public float TimeFlight;

		public int FactorNewItemFromQuantity;

		public int MaxNumberItemsAtTime;

		public float DelaySpawnNewItem;
	}
}
