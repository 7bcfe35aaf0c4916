/*
 * Exposes a unit's Animator and a way to set one of its triggers by name.
 */
using Il2CppDummyDll;
using UnityEngine;

namespace Game.Scripts.Clone
{
	[Token(Token = "0x20002A0")]
	public interface IAnimatorHolder
	{
		[Token(Token = "0x600117A")]
		Animator GetAnimator();

		[Token(Token = "0x600117B")]
		void SetTrigger(string name);
	}
}
