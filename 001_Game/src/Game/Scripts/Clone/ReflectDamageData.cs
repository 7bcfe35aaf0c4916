/*
 * Serializable damage reflection settings: a ReflectDamageMultiplier, a delay and a CustomEffect.
 */
using System;
using GeneralPackage.Scripts.Controllers;
using Il2CppDummyDll;

namespace Game.Scripts.Clone
{
	[Serializable]
	[Token(Token = "0x20002A8")]
	public class ReflectDamageData
	{
		public float ReflectDamageMultiplier;

		public float Delay;
		public CustomEffect Effect;
	}
}
