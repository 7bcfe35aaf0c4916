/*
 * Flags for target kinds; each value is its own bit, so kinds combine with bitwise OR, e.g. Clone
 * | Player gives 17.
 */
using System;
using Il2CppDummyDll;

namespace Game.Scripts.Clone
{
	[Flags]
	[Token(Token = "0x2000291")]
	public enum CloneTargetType
	{
		None = 0,
		Clone = 1,
		MiningObject = 2,
		BigClone = 4,
		Point = 8,
		Player = 16,
		Random = 32,
		Kahli = 64
	}
}
