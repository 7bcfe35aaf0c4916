using System;
using GeneralPackage.Scripts.Common;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Game.Scripts.Clone.AI.States
{
    /// <summary>
    /// The unit stops where it fell, plays its death and goes once the die time is over; nothing
    /// switches it out.
    /// </summary>
    [Serializable]
    public class DieAIState : UnitAIState
    {
        private WaitTimeLogic _dieLogic;

        public override UnitActionType Type => UnitActionType.Die;
        
        public override void Start()
        {
            StopMove();
            // A fallen unit attacks no more.
            Data.SetEnemy(null);
            Data.AnimatorHolder?.SetTrigger(DieAnimName);
            _dieLogic = new WaitTimeLogic(GeneralSettings.Instance.DieTime);
        }

        public override void DoUpdate(float delta)
        {
            if (_dieLogic.DoUpdate(delta))
            {
                Object.Destroy(Data.PositionHolder.GetTransform.gameObject);
            }
        }
    }
}
