/*
 * Serializable UI move settings: distance, lifetime and a move curve; Init overwrites only
 * lifetime and distance, keeping the curve.
 */
using System;
using UnityEngine;

namespace GeneralPackage.Scripts.Common.ToolTips
{
    [Serializable]
    public class MoveUILogicData
    {
        public float Distance;
        public float LifeTime;
        public AnimationCurve MoveCurve;

        public void Init(float lifeTime, float distance)
        {
            LifeTime = lifeTime;
            Distance = distance;
    }
}
}
