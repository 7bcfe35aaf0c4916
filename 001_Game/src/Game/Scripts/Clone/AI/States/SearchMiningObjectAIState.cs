using System;
using AI;
using AI.Targets;
using GeneralPackage.Scripts.Common;
using UnityEngine;

namespace Game.Scripts.Clone.AI.States
{
    [Serializable]
    public class SearchMiningObjectAIState : UnitAIState
    {
        [SerializeField] private float _searchDelay;
        
        private WaitTimeLogic _searchLogic;

        public override UnitActionType Type => UnitActionType.SearchMiningObject;

        public override void Start()
        {
            RestartIdleLogic();
        }

        private void RestartIdleLogic()
        {
            _searchLogic = serializable.CreateSimpleWaitTime(_searchDelay);
        }
        
        public override void DoUpdate(float delta)
        {
            TryFindMiningObject();
        }

        private void TryFindMiningObject()
        {
            // The timer is restarted before the search, so a failed search is retried only after
            // another full delay.
            if (_searchLogic.TryUpdate())
            {
                RestartIdleLogic();
                
                if (serializable.TryGetNearestMiningObject(out IMiningObject miningObject) == true)
                {
                    // The target has to be set before the switch, because the mine state relies on
                    // it.
                    serializable.Target.SetMiningObjectTarget(miningObject);
                    SwitchState(UnitActionType.Mine);
                }
            }
        }
    }
}
