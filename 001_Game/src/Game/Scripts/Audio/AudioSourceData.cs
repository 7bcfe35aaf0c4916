/*
 * Pairs a Unity AudioSource with an AudioSourceType tag, so sources can be grouped in serialized
 * setup.
 */
using System;
using Il2CppDummyDll;
using UnityEngine;

namespace Game.Scripts.Audio
{
	[Serializable]
	[Token(Token = "0x2000257")]
	public class AudioSourceData
	{
		public AudioSource AudioSource;

		public AudioSourceType AudioSourceType;
	}
}
