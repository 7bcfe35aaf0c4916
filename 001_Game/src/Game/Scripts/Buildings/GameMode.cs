/*
 * Lists game modes such as Play, Building, Shop, Settings and FullPause; None is the zero default.
 */
using Il2CppDummyDll;

namespace Game.Scripts.Buildings
{
	[Token(Token = "0x20002ED")]
	public enum GameMode
	{
		None,
		Play,
		Building,
		Bar,
		Scoreboard,
		Finish,
		Shop,
		Settings,
		FullPause,
		Start,
		AnyMatch,
		Tutorial
	}
}
