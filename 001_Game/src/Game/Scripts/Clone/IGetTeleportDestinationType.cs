/*
 * Exposes an implementer's TeleportDestinationType; ITargetData extends this interface, so every
 * target reports one.
 */
using Game.Scripts.Buildings;
using Il2CppDummyDll;

namespace Game.Scripts.Clone
{
	[Token(Token = "0x20002A3")]
	public interface IGetTeleportDestinationType
	{
		[Token(Token = "0x1700020C")]
		TeleportDestinationType TeleportDestinationType { [Token(Token = "0x600117E")] get; }
	}
}
