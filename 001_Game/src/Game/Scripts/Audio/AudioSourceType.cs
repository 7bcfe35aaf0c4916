/*
 * Tags an audio source as Sound or Music; None is the zero default.
 */
using Il2CppDummyDll;

namespace Game.Scripts.Audio
{
	[Token(Token = "0x2000258")]
	public enum AudioSourceType
	{
		None,
		Sound,
		Music
	}
}
