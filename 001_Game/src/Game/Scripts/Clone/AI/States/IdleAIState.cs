using System;

namespace Game.Scripts.Clone.AI.States
{
    /// <summary>
    /// Where a cleared unit rests: it stands still until other code moves it on.
    /// </summary>
    [Serializable]
    public class IdleAIState : UnitAIState
    {
        public override UnitActionType Type => UnitActionType.Idle;

        public override void Start()
        {
            StopMove();
        }

        public override void DoUpdate(float delta)
        {
        }
    }
}
