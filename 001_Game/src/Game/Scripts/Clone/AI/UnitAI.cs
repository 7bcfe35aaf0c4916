/*
 * Runs a unit's state machine: Init binds each state to this AI and its data, SetDefaultState
 * picks a resolver and enters the first listed state, and DoUpdate forwards each frame to the
 * current state. The attack state hooks OnAttackAnim and OnEndAttackAnim while it is current. Init
 * has to run first, since the other calls read the state list it stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Game.Scripts.Clone.AI
{
    public class UnitAI
    {
        public System.Action OnCurrentStateChanged;

        public System.Action OnAttackAnim;
        public System.Action OnEndAttackAnim;

        private UnitAIState _currentState;

        private List<UnitAIState> _states;
        private UnitAIData _data;
        public UnitAIData Data => _data;

        public void Init(List<UnitAIState> states, UnitAIData data)
        {
            _states = states;
            _data = data;
            // Each state reads its unit through this AI.
            _states.ForEach(state => state.Init(this));
        }

        /// <summary>
        /// With no current state this reports the enum's default value.
        /// </summary>
        public UnitActionType CurrentActionType => _currentState?.Type ?? default;

        /// <summary>
        /// Gives the unit its resolver and starts it in the first of its states.
        /// </summary>
        public void SetDefaultState()
        {
            SetResolver();
            ChangeState(_states.FirstOrDefault()?.Type ?? UnitActionType.None);
        }

        public void SetDieState()
        {
            // Unlike ChangeState, this restarts Die even when it is already current, and it raises
            // no change event.
            var state = _states.FirstOrDefault(m => m.Type == UnitActionType.Die);
            _currentState?.End();
            _currentState = state;
            _currentState?.Start();
        }

        public void ChangeState(UnitActionType type)
        {
            var state = _states.FirstOrDefault(m => m.Type == type);

            // A type missing from the list yields null, so the current state is ended and none is
            // left; with no current state that is a no-op.
            if (state == _currentState)
                return;

            _currentState?.End();
            _currentState = state;
            _currentState?.Start();

            OnCurrentStateChanged?.Invoke();
        }

        public void DoUpdate(float deltaTime)
        {
            _currentState?.DoUpdate(deltaTime);
        }

        private void SetResolver()
        {
            _data?.SetResolver(UnitActionFactory.GetResolver(this));
            _data?.Resolver?.Init();
        }

        private void EndResolver()
        {
            _data.Resolver?.Clear();
        }

        public void Clear()
        {
            EndResolver();

            // Idle becomes current directly, without End or Start, and only its Clear is called.
            _currentState = _states.FirstOrDefault(m => m.Type == UnitActionType.Idle);
            _currentState?.Clear();
        }
    }
}
