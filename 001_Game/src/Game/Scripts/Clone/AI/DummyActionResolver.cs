/*
 * Resolves actions for a unit that stays in place and always uses its first ability; it keeps no
 * state, so Init and Clear do nothing.
 */
using UnityEngine;

namespace Game.Scripts.Clone.AI
{
    public class DummyActionResolver : UnitActionResolver
    {
        public DummyActionResolver(UnitAI context) : base(context)
        {
        }

        public override void Init() { }

        public override void Clear() { }

        public override UnitActionType GetNextAction()
        {
            return UnitActionType.Ability1;
        }

        /// <summary>
        /// The unit stays where it stands.
        /// </summary>
        public override Vector3 GetNextPosition()
        {
            return Data.PositionHolder.GetPosition();
        }
    }
}
