/*
 * Exposes an implementer's maximum HP as a read-only float.
 */
using Il2CppDummyDll;

namespace Game.Scripts.Clone
{
	[Token(Token = "0x20002A2")]
	public interface IGetMaxHp
	{
		[Token(Token = "0x1700020B")]
		float MaxHp { [Token(Token = "0x600117D")] get; }
	}
}
