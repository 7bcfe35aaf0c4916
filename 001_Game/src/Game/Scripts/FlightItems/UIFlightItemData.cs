/*
 * Serializable settings for items flying in the UI: a sprite dummy prefab, the UI holder, a
 * maximum item count, a scatter range from MinScatterSprites to MaxScatterSprites, and two
 * durations.
 */
using System;
using Il2CppDummyDll;
using UnityEngine;

namespace Game.Scripts.FlightItems
{
	[Serializable]
	[Token(Token = "0x200024D")]
	public class UIFlightItemData
	{
		public GameObject SpriteDummyPrefab;

		public Transform HolderInUI;

		public int MaxNumberItem;

		public float MinScatterSprites;

		public float MaxScatterSprites;

		public float TimeScatterSprites;

		public float TimeFlightToHud;
	}
}
