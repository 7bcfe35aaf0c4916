using System;

namespace MapManagerPackage.Scripts.Conditions
{
    /// <summary>
    /// A condition that holds only for a while: once met it can stop being ready again, and says so
    /// through ConditionNotReady.
    /// </summary>
    [Serializable]
    public abstract class SimpleDuringCondition : ConditionData
    {
        public event Action ConditionNotReady;

        protected void OnConditionNotReady() => ConditionNotReady?.Invoke();
    }
}
