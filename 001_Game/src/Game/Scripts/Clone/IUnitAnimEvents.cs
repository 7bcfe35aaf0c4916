/*
 * Callbacks for attack animation moments: one for the attack, one for its end.
 */
using Il2CppDummyDll;

namespace Game.Scripts.Clone
{
	[Token(Token = "0x20002A4")]
	public interface IUnitAnimEvents
	{
		[Token(Token = "0x600117F")]
		void AttackAnim();

		[Token(Token = "0x6001180")]
		void EndAttackAnim();
	}
}
