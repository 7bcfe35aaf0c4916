/*
 * Quest kinds: Kill, Mining and Boss, with None as the zero default.
 */
using Il2CppDummyDll;

namespace Game.Scripts.Quests
{
	[Token(Token = "0x2000281")]
	public enum QuestType
	{
		None,
		Kill,
		Mining,
		Boss
	}
}
