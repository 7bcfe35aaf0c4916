using System;
using System.Collections.Generic;
namespace MapManagerPackage.Scripts.Conditions
{
    public static class ConditionManager
    {
        private static readonly Dictionary<(string, string), ConditionSubscriber> _subscribers =
            new Dictionary<(string, string), ConditionSubscriber>();

        /// <summary>
        /// Global broadcast; UpdateCondition does nothing while nobody is subscribed.
        /// </summary>
        public static Action OnConditionUpdated;
        public static void UpdateCondition() => OnConditionUpdated?.Invoke();

        /// <summary>
        /// Keeps a subscriber under a condition key for one map, replacing any earlier one.
        /// </summary>
        public static void SetConditionSubscriber(string conditionKey, string mapId, ConditionSubscriber subscriber)
        {
            _subscribers[(conditionKey, mapId)] = subscriber;
        }

        /// <summary>
        /// Finds the subscriber kept under the condition key for the map; false when none was set.
        /// </summary>
        public static bool TryGetConditionSubscriber(string conditionKey, string mapId, out ConditionSubscriber subscriber)
        {
            return _subscribers.TryGetValue((conditionKey, mapId), out subscriber);
    }
}
}
