using System;
using AI;
using Game.Scripts.Clone.AI.Abilities;
using GeneralPackage.Scripts.Common;

namespace Game.Scripts.Clone.AI.States
{
    [Serializable]
    public class MoveToTeleportAIState : UnitAIState
    {
        public override UnitActionType Type => UnitActionType.MoveToTeleport;

        /// <summary>
        /// Only the first available teleport ability is played; the others are skipped even if they
        /// are ready.
        /// </summary>
        public override void Start()
        {
            foreach (TeleportAbility ability in serializable.TeleportAbilities)
            {
                if (ability.IsAvailable())
                {
                    ability.Play();
                    break;
                }
            }
        }

        public override void DoUpdate(float delta)
        {
            TryEnd();
        }

        private void TryEnd()
        {
            // The unit stays here while any teleport ability is still available and drops back to
            // free once none are.
            if(serializable.IsExistsAvailableTeleportAbility() == false)
            {
                SwitchState(UnitActionType.Free);
            }
        }
    }
}
