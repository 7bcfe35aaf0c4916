using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;
using UnityEngine;

namespace Game.Scripts.Mining
{
    public class MiningData : ITargetData
    {
        private readonly Health _health;
        private Transform       _centerPoint;
        private Transform       _buffPoint;
        /// <summary>
        /// Readonly fields can be set only during construction; the two points below stay
        /// reassignable afterwards.
        /// </summary>
        private readonly IPositionHolder _positionHolder;

        public Health Health => _health;

        /// <summary>
        /// Always 0, so a mining target deals no damage when treated as an attacker.
        /// </summary>
        public float Damage => 0;

        public Transform CenterPoint
        {
            get => _centerPoint;
            set => _centerPoint = value;
        }

        public Transform BuffPoint
        {
            get => _buffPoint;
            set => _buffPoint = value;
        }

        public IPositionHolder PositionHolder => _positionHolder;
    }
}
