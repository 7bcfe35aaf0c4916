using Il2CppDummyDll;

namespace Game.Scripts.Buildings
{
	/// <summary>
	/// Used as a list of allowed places in RegenData, so members need stable values.
	/// </summary>
	[Token(Token = "0x20002F5")]
	public enum TeleportDestinationType
	{
		None,
		Arena,
		Base,
		SecondFloor,
		/// <summary>
		/// Any one of the places, picked at random.
		/// </summary>
		Random
	}
}
