/*
 * Holds the patrol paths a clone side uses, as set in serialized data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Scripts.Clone.AI
{
    [Serializable]
    public class SidePatrolPathData
    {
        public CloneSide Side;

        [SerializeField] private List<PatrolPathData> _patrolPathDatas;
        private PatrolPathDataSelector _patrolPathDataSelector;

        /// <summary>
        /// Built on first read from the serialized list, then reused for every later read.
        /// </summary>
        public PatrolPathDataSelector PatrolPathDataSelector =>
            _patrolPathDataSelector ?? (_patrolPathDataSelector = new PatrolPathDataSelector(_patrolPathDatas));
    }
}
