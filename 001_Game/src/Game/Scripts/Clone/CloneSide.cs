using Il2CppDummyDll;

namespace Game.Scripts.Clone
{
	/// <summary>
	/// Player and Boss form their own sides, with three separate enemy sides between them. Enemy is
	/// the side that fights the player in a match, and Hell the side that fights with the player.
	/// </summary>
	[Token(Token = "0x2000290")]
	public enum CloneSide
	{
		None,
		Player,
		Enemy1,
		Enemy2,
		Enemy3,
		Boss,
		Enemy,
		Hell
	}
}
