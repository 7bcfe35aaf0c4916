using System;
using GeneralPackage.Scripts.Common;
using UnityEngine;

namespace Game.Scripts.Clone.AI.States
{
    [Serializable]
    public class FreeAIState : UnitAIState
    {
        [SerializeField] private float _waitTime;
        
        /// <summary>
        /// Recreated on every expiry, so the idle wait repeats for as long as the unit stays free.
        /// </summary>
        private WaitTimeLogic _waitTimeLogic;

        public override UnitActionType Type => UnitActionType.Free;

        public override void Start()
        {
            _waitTimeLogic = new WaitTimeLogic(_waitTime);
        }

        public override void DoUpdate(float delta)
        {
            TryEnd();
        }

        private void TryEnd()
        {
            // Once the wait has elapsed, a new timer is started with the same duration, so the
            // cycle begins again.
            // The resolver picks what the unit does next.
            if (_waitTimeLogic.TryUpdate())
            {
                _waitTimeLogic = new WaitTimeLogic(_waitTime);
                _context.ChangeState(Data.Resolver.GetNextAction());
            }
        }
    }
}
