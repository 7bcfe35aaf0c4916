/*
 * Attack kinds: InRange or Cone, with None as the zero default.
 */
using Il2CppDummyDll;

namespace Game.Scripts.Upgrades
{
	[Token(Token = "0x200025A")]
	public enum AttackType
	{
		None,
		InRange,
		Cone
	}
}
