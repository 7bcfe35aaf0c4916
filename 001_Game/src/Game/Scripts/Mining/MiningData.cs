/*
 * Holds what units need to target a minable object: its health, the points they aim at, its
 * position holder and where it stands. Death is not detected here; the owner calls RaiseDie, which
 * passes the killer on to OnDie listeners. Units join through TryAddEntity and leave through
 * RemoveEntity.
 */
using System;
using System.Collections.Generic;
using Game.Scripts.Buildings;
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
        /// Readonly fields can be set only during construction; the two points above stay
        /// reassignable afterwards.
        /// </summary>
        private readonly IPositionHolder _positionHolder;
        private TeleportDestinationType _teleportDestinationType;

        public MiningData(Health health, IPositionHolder positionHolder)
        {
            _health = health;
            _positionHolder = positionHolder;
        }

        public Health Health => _health;

        /// <summary>
        /// A mined object deals no damage of its own.
        /// </summary>
        public float Damage => 0;

        /// <summary>
        /// The constructor leaves both points null, so the owner must set them before units aim at
        /// them.
        /// </summary>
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

        /// <summary>
        /// Where the object stands; the owner sets it, and units targeting it are told.
        /// </summary>
        public TeleportDestinationType TeleportDestinationType
        {
            get => _teleportDestinationType;
            set
            {
                _teleportDestinationType = value;
                // Raised on every set, even when the value is unchanged.
                OnTeleportDestinationTypeChanged?.Invoke(value);
    }
}

        public event Action<ITargetData> OnDie;
        public event Action<TeleportDestinationType> OnTeleportDestinationTypeChanged;

        public bool IsDead => _health.IsDie;

        /// <summary>
        /// The units mining this object.
        /// </summary>
        private readonly HashSet<ITargetData> _entities = new HashSet<ITargetData>();

        public void RaiseDie(ITargetData from)
        {
            OnDie?.Invoke(from);
        }

        public bool TryAddEntity(ITargetData entity)
        {
            // A dead object takes no new units.
            if (IsDead) { return false; }

            // HashSet.Add returns false for a unit already present, so a second add of the same
            // unit reports failure.
            return _entities.Add(entity);
        }

        public void RemoveEntity(ITargetData entity)
        {
            // Removing a unit that is not there does nothing.
            _entities.Remove(entity);
        }
    }
}
