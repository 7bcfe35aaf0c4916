
/*
 * Applies move-speed and attack-speed percents to a clone as fractions, so 0.2 means +20%. Each
 * call replaces the previous percent instead of stacking on it.
 */
namespace Game.Scripts.Clone
{
    public class CloneBuffLogic
    {
        private MoveAgent _moveAgent;
        private IAnimatorHolder _animatorHolder;
        private float _defaultSpeed;
        private float _addMoveSpeedPercent;
        private float _addAttackSpeedPercent;

        /// <summary>
        /// The agent's speed at creation is the default every move-speed percent applies to.
        /// </summary>
        public CloneBuffLogic(MoveAgent moveAgent, IAnimatorHolder animatorHolder)
        {
            _moveAgent = moveAgent;
            _animatorHolder = animatorHolder;
            _defaultSpeed = moveAgent.Agent.speed;
        }

        public void AddMoveSpeed(float addMoveSpeedPercent)
        {
            // A repeated value skips the call; the assignment inside the next line stores the new
            // percent.
            if (addMoveSpeedPercent == _addMoveSpeedPercent) { return; }

            // Example: default speed 3.5 and percent 0.2 give 3.5 + 0.7 = 4.2.
            _moveAgent.SetSpeed(_defaultSpeed + _defaultSpeed * (_addMoveSpeedPercent = addMoveSpeedPercent));
        }

        public void AddAttackSpeed(float addAttackSpeedPercent)
        {
            if (addAttackSpeedPercent == _addAttackSpeedPercent) { return; }

            // Example: percent 0.5 sets the animator speed to 1.5.
            _animatorHolder.SetSpeed(1 + (_addAttackSpeedPercent = addAttackSpeedPercent));
        }
    }
}
