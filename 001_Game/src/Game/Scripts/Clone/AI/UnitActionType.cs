using Il2CppDummyDll;

namespace Game.Scripts.Clone.AI
{
	/// <summary>
	/// The states a unit's AI can be in; None is the default before any action is chosen.
	/// </summary>
	[Token(Token = "0x20002CB")]
	public enum UnitActionType
	{
		None,
		Free,
		MoveToTeleport,
		Patrol,
		MoveToTarget,
		Attack,
		Die,
		SearchMiningObject
	}
}
