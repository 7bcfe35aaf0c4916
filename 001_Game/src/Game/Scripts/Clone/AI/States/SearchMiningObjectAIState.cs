/*
 * Keeps a unit searching: each time the wait logic reports the search delay done, the timer
 * restarts and the nearest mining object not yet dead is sought. If one is found, it becomes the
 * unit's enemy and the state switches to Mine; otherwise the next delay runs.
 */
using System;
using System.Linq;
using Game.Scripts.Mining;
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
            RestartSearchLogic();
        }

        private void RestartSearchLogic()
        {
            _searchLogic = new WaitTimeLogic(_searchDelay);
        }
        
        public override void DoUpdate(float delta)
        {
            TryFindMiningObject();
        }

        private void TryFindMiningObject()
        {
            if (_searchLogic.TryUpdate())
            {
                // A fresh timer is made before the search, so a failed search waits a full delay
                // again.
                RestartSearchLogic();
                
                // The nearest mining object that still stands.
                Vector3 position = Data.PositionHolder.GetPosition();
                // Sorting by squared distance gives the same order as real distance, without
                // square roots.
                MiningObject miningObject = MiningObject.MiningObjects
                    .Where(item => item.Data.IsDead == false)
                    .OrderBy(item => (item.transform.position - position).sqrMagnitude)
                    .FirstOrDefault();

                if (miningObject != null)
                {
                    Data.SetEnemy(miningObject.Data);
                    _context.ChangeState(UnitActionType.Mine);
                }
            }
        }
    }
}
