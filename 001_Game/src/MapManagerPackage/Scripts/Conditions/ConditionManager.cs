using System;
namespace MapManagerPackage.Scripts.Conditions
{
    public static class ConditionManager
    {
        /// <summary>
        /// Global broadcast; UpdateCondition does nothing while nobody is subscribed.
        /// </summary>
        public static Action OnConditionUpdated;
        public static void UpdateCondition() => OnConditionUpdated?.Invoke();
    }
}
