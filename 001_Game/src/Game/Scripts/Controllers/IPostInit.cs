/*
 * Declares an Init method for implementers that take a separate initialization call.
 */
using Il2CppDummyDll;

namespace Game.Scripts.Controllers
{
	[Token(Token = "0x2000253")]
	public interface IPostInit
	{
		[Token(Token = "0x6000FB5")]
		void Init();
	}
}
