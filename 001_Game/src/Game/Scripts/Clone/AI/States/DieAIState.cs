using System;

namespace Game.Scripts.Clone.AI.States
{
    /// <summary>
    /// Has no start or update behaviour, so a unit in this state stays in it until some other code
    /// switches it out.
    /// </summary>
    [Serializable]
    public class DieAIState : UnitAIState
    {
        public override UnitActionType Type => UnitActionType.Die;
        
        public override void Start()
        {
            
        }

        public override void DoUpdate(float delta)
        {
            
        }
    }
}
