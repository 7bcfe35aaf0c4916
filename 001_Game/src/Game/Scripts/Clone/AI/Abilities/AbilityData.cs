/*
 * Serializable abstract base for ability settings; each subclass builds its own runtime Ability
 * for the AbilityUnitAI passed in.
 */
using System;
using Il2CppDummyDll;

namespace Game.Scripts.Clone.AI.Abilities
{
	[Serializable]
	[Token(Token = "0x20002D8")]
	public abstract class AbilityData
	{
		[Token(Token = "0x60012B7")]
		public abstract Ability CreateImplementation(AbilityUnitAI unitAI);
	}
}
