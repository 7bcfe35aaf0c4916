/*
 * Gathers what an ability needs from the unit that owns it: a rotator, position and animator
 * holders, enemy data, health, a death event and queries about nearby enemies. Every property has
 * only a getter, so abilities read the unit's state through this contract without replacing any
 * part of it.
 */
using System;
using GeneralPackage.Scripts.Common;
using Il2CppDummyDll;

namespace Game.Scripts.Clone.AI
{
	[Token(Token = "0x20002BE")]
	public interface IAbilityUnitData
	{
		[Token(Token = "0x17000229")]
		TransformRotator TransformRotator { [Token(Token = "0x600120E")] get; }

		[Token(Token = "0x1700022A")]
		IPositionHolder PositionHolder { [Token(Token = "0x600120F")] get; }

		[Token(Token = "0x1700022B")]
		IAnimatorHolder AnimatorHolder { [Token(Token = "0x6001210")] get; }

		[Token(Token = "0x1700022C")]
		CloneEnemyData CloneEnemyData { [Token(Token = "0x6001211")] get; }

		[Token(Token = "0x1700022D")]
		AbstractEnemyData EnemyData { [Token(Token = "0x6001212")] get; }

		[Token(Token = "0x1700022E")]
		Health Health { [Token(Token = "0x6001213")] get; }

		/// <summary>
		/// Raised when the unit dies, with what dealt the blow.
		/// </summary>
		event Action<ITargetData> OnDie;

		/// <summary>
		/// Answers only whether an enemy is near; GetNearestEnemy gives the enemy itself.
		/// </summary>
		[Token(Token = "0x6001214")]
		bool IsNearEnemy();

		/// <summary>
		/// Returns the enemy as ITargetData, which carries its position, health and death event.
		/// </summary>
		[Token(Token = "0x6001215")]
		ITargetData GetNearestEnemy();
	}
}
