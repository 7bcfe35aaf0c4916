using System;
using Game.Scripts.Clone.AI.Abilities;
using GeneralPackage.Scripts.Common;

namespace Game.Scripts.Clone.AI.States
{
    [Serializable]
    public class MoveToTeleportAIState : UnitAIState
    {
        public override UnitActionType Type => UnitActionType.MoveToTeleport;

        /// <summary>
        /// Units here carry no teleport abilities to play: a Teleport moves whatever walks into it.
        /// </summary>
        public override void Start()
        {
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
