using Il2CppDummyDll;

namespace Game.Scripts.Clone.AI
{
	/// <summary>
	/// The states a unit's AI can be in; None is the default before any action is chosen. Idle is
	/// where a cleared unit rests, Ability1 a unit's first ability, Mine working a mining object.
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
		SearchMiningObject,
		Idle,
		Run,
		Mine,
		Ability1
	}
}
