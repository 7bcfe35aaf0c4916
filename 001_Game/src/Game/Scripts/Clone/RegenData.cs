/*
 * Serializable regeneration settings: a RegenTime, a RegenCount, a flag covering all teleport
 * destination types and a list naming specific ones.
 */
using System;
using System.Collections.Generic;
using Game.Scripts.Buildings;
using Il2CppDummyDll;

namespace Game.Scripts.Clone
{
	[Serializable]
	[Token(Token = "0x20002AB")]
	public class RegenData
	{
		public float RegenTime;

		public float RegenCount;

		/// <summary>
		/// When set, the TeleportDestinationTypes list below it sits beside a flag that already
		/// covers every type.
		/// </summary>
		public bool IsAllTeleportDestinationType;

		public List<TeleportDestinationType> TeleportDestinationTypes;
	}
}
