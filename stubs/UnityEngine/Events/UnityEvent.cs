// Stand-in for UnityEngine.Events: UnityAction and UnityEvent with runtime listeners and the scene's persistent ones.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        public int GetPersistentEventCount() => 0;
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> _persistent = new List<UnityAction>();
        private readonly List<UnityAction> _listeners = new List<UnityAction>();
        /// <summary>A listener the scene sets, as the inspector's list holds it: called first, and kept by RemoveAllListeners.</summary>
        public void AddPersistentListener(UnityAction call) => _persistent.Add(call);
        public void AddListener(UnityAction call) => _listeners.Add(call);
        public void RemoveListener(UnityAction call) => _listeners.Remove(call);
        public void RemoveAllListeners() => _listeners.Clear();
        public void Invoke()
        {
            foreach (var l in _persistent.ToArray()) l();
            foreach (var l in _listeners.ToArray()) l();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => _listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => _listeners.Remove(call);
        public void RemoveAllListeners() => _listeners.Clear();
        public void Invoke(T0 arg0)
        {
            foreach (var l in _listeners.ToArray()) l(arg0);
        }
    }
}
