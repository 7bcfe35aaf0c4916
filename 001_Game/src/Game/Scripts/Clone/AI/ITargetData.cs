using System;
using Game.Scripts.Buildings;
using Il2CppDummyDll;
using UnityEngine;

namespace Game.Scripts.Clone.AI
{
	/// <summary>
	/// A target seen by abilities: its position, health, and the points used to aim at it and to
	/// show buffs.
	/// </summary>
	[Token(Token = "0x20002BF")]
	public interface ITargetData : IGetTeleportDestinationType
	{
		/// <summary>
		/// Raised once per life when the target's health runs out, with what dealt the blow.
		/// </summary>
		event Action<ITargetData> OnDie;

		event Action<TeleportDestinationType> OnTeleportDestinationTypeChanged;

		bool IsDead { get; }

		/// <summary>
		/// Announces the target's death as dealt by from.
		/// </summary>
		void RaiseDie(ITargetData from);

		/// <summary>
		/// Takes an attacker onto the target; false when the target is dead or already has it.
		/// </summary>
		bool TryAddEntity(ITargetData entity);

		void RemoveEntity(ITargetData entity);

		[Token(Token = "0x1700022F")]
		IPositionHolder PositionHolder { [Token(Token = "0x6001216")] get; }

		[Token(Token = "0x17000230")]
		Health Health { [Token(Token = "0x6001217")] get; }

		[Token(Token = "0x17000231")]
		float Damage { [Token(Token = "0x6001218")] get; }

		/// <summary>
		/// CenterPoint and BuffPoint have setters, so the target's owner assigns these transforms.
		/// </summary>
		[Token(Token = "0x17000232")]
		Transform CenterPoint { [Token(Token = "0x6001219")] get; [Token(Token = "0x600121A")] set; }

		[Token(Token = "0x17000233")]
		Transform BuffPoint { [Token(Token = "0x600121B")] get; [Token(Token = "0x600121C")] set; }
	}
}
