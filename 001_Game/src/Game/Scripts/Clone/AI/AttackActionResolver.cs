using UnityEngine;

namespace Game.Scripts.Clone.AI
{
    /// <summary>
    /// Chooses the next action and position for an attacking unit; _path holds its patrol route.
    /// </summary>
    public class AttackActionResolver : UnitActionResolver
    {
        private PatrolPath _path;
        
        public AttackActionResolver(UnitAI context) : base(context)
        {
        }
        
        public override void Init() { }

        public override void Clear() { }

        public override UnitActionType GetNextAction()
        {
            // Ability1 is the default action.
            var actionType = UnitActionType.Ability1;
            return actionType;
        }

        public override Vector3 GetNextPosition()
        {
            return default;
        }
        
        private void TrySetPath() { }
    }
}
