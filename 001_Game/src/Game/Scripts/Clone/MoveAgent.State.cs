using System.Collections;
using UnityEngine;

namespace Game.Scripts.Clone
{
    /// <summary>
    /// The agent's holder state: its cached transform, base avoidance priority, speed and the
    /// teleport step.
    /// </summary>
    public partial class MoveAgent
    {
        [SerializeField] private int _basePriorityAgent = 50;

        /// <summary>
        /// The avoidance priority the agent returns to after a temporary change.
        /// </summary>
        public int BasePriorityAgent => _basePriorityAgent;

        public void SetSpeed(float speed)
        {
            _agent.speed = speed;
        }

        /// <summary>
        /// Caches the transform the holder reports and moves, so positions are read from this
        /// object.
        /// </summary>
        private void UpdateHolderState()
        {
            _transform = transform;
        }

        /// <summary>
        /// Waits one frame so an agent enabled this frame is ready, then warps it to the stored
        /// target position.
        /// </summary>
        private IEnumerator GoToPosition()
        {
            yield return null;

            UpdateHolderState();
            _agent.Warp(_toPosition);
        }
    }
}
