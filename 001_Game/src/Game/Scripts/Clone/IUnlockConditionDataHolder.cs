/*
 * Exposes the ConditionData for an implementer's unlock, read through GetUnlockConditionData.
 */
using Il2CppDummyDll;
using MapManagerPackage.Scripts.Conditions;

namespace Game.Scripts.Clone
{
	[Token(Token = "0x20002A5")]
	public interface IUnlockConditionDataHolder
	{
		[Token(Token = "0x6001181")]
		ConditionData GetUnlockConditionData();
	}
}
