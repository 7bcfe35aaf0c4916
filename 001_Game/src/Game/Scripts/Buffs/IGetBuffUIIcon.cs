/*
 * Declares GetBuffUIIcon, through which an implementer hands back the Sprite used as its UI icon.
 */
using Il2CppDummyDll;
using UnityEngine;

namespace Game.Scripts.Buffs
{
	[Token(Token = "0x2000304")]
	public interface IGetBuffUIIcon
	{
		[Token(Token = "0x60013A0")]
		Sprite GetBuffUIIcon();
	}
}
