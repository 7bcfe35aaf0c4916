using Il2CppDummyDll;

namespace Game.Scripts.Clone
{
	/// <summary>
	/// Player and Boss form their own sides, with three separate enemy sides between them.
	/// </summary>
	[Token(Token = "0x2000290")]
	public enum CloneSide
	{
		None,
		Player,
		Enemy1,
		Enemy2,
		Enemy3,
		Boss
	}
}
