/*
 * Exposes an implementer's current HP as a read-only float.
 */
using Il2CppDummyDll;

namespace Game.Scripts.Clone
{
	[Token(Token = "0x20002A1")]
	public interface IGetCurrentHp
	{
		[Token(Token = "0x1700020A")]
		float CurrentHp { [Token(Token = "0x600117C")] get; }
	}
}
