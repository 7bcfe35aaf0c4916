/*
 * Reports through CanRegen whether the implementer is able to regenerate.
 */
using Il2CppDummyDll;

namespace Game.Scripts.Clone
{
	[Token(Token = "0x200029F")]
	public interface ICanRegen
	{
		[Token(Token = "0x6001179")]
		bool CanRegen();
	}
}
