using System;
using System.Linq;
using Game.Scripts.Buildings;
using Game.Scripts.Clone.AI.Abilities;
using GeneralPackage.Scripts.Common;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Game.Scripts.Clone.AI.States
{
    [Serializable]
    public class MoveToTeleportAIState : UnitAIState
    {
        public override UnitActionType Type => UnitActionType.MoveToTeleport;

        /// <summary>
        /// Units here carry no teleport abilities to play: a Teleport moves whatever walks into it,
        /// so the unit heads for the nearest one.
        /// </summary>
        public override void Start()
        {
            Vector3 position = Data.PositionHolder.GetPosition();
            Teleport teleport = Object.FindObjectsOfType<Teleport>()
                .OrderBy(item => (item.transform.position - position).sqrMagnitude)
                .FirstOrDefault();

            if (teleport != null)
            {
                Data.MoveAgent.Agent.isStopped = false;
                Data.MoveAgent.TargetPosition = teleport.transform.position;
            }
        }

        public override void DoUpdate(float delta)
        {
            TryEnd();
        }

        private void TryEnd()
        {
            // The unit would stay here while any teleport ability is still available; with none, it
            // drops back to free at once.
            _context.ChangeState(UnitActionType.Free);
            }
        }
    }
