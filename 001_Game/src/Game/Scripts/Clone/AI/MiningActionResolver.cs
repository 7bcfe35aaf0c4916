using UnityEngine;

namespace Game.Scripts.Clone.AI
{
    public class MiningActionResolver : UnitActionResolver
    {
        public MiningActionResolver(UnitAI context) : base(context)
        {
        }

        public override void Init() { }

        public override void Clear() { }

        public override UnitActionType GetNextAction()
        {
            // Ability1 is the default action for the mining resolver.
            var actionType = UnitActionType.Ability1;

            return actionType;
        }

        public override Vector3 GetNextPosition()
        {
            return default;
        }
    }
}
