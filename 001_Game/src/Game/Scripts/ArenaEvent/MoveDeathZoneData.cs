/*
 * Serializable movement settings for a death zone: a list of point transforms, a CanMove flag, a
 * ChangeTargetTime value and a speed.
 */
using System;
using System.Collections.Generic;
using Il2CppDummyDll;
using UnityEngine;

namespace Game.Scripts.ArenaEvent
{
	[Serializable]
	[Token(Token = "0x2000323")]
	public class MoveDeathZoneData
	{
		/// <summary>
		/// Holds references to scene Transforms, so the points follow wherever those objects sit.
		/// </summary>
		public List<Transform> Points;

		public bool CanMove;

		public float ChangeTargetTime;

		public float Speed;
	}
}
