/*
 * Enumerates arena event data kinds; only None, with value zero, is declared.
 */
using Il2CppDummyDll;

namespace Game.Scripts.ArenaEvent
{
	[Token(Token = "0x2000312")]
	public enum ArenaEventDataType
	{
		None = 0
	}
}
