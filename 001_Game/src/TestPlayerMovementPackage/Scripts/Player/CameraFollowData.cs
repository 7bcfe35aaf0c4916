/*
 * Serializable camera follow settings per game mode: target, speed and positional offset.
 */
using System;
using Game.Scripts.Buildings;
using UnityEngine;

namespace TestPlayerMovementPackage.Scripts.Player
{
    [Serializable]
    public class CameraFollowData
    {
        public GameMode GameMode;
        public Transform Target;
        public float Speed;
        public Vector3 Offset;
    }
}
