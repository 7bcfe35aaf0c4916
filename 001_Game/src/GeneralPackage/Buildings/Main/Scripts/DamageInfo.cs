/*
 * Carries one damage event: source, target and source side, amount, centre point and radius, an
 * excluded side, effect data, and a kill-text flag that starts true.
 */
using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    public class DamageInfo
    {
        public Vector3 CenterPoint;
        public ITargetData From;
        public CloneSide FromSide;
        public ITargetData To;
        public float Damage;
        public CloneSide ExceptSide;
        public float Radius;
        public CustomEffectData EffectData;
        public bool IsShowKillText = true;
    }
}
