using System.Collections.Generic;
using UnityEngine;

namespace GeneralPackage.Scripts.Common.ToolTips
{
    /// <summary>
    /// Pool with a fixed upper size of _maxCount items.
    /// </summary>
    public class FixedObjectPool<T> : IReturnToObjectPool<T> 
        where T : MonoBehaviour, IObjectPoolItem<T>
    {
        private int _maxCount;
        
        private Queue<T> _queue;

        public void Init(T prefab, Transform parent, int maxCount)
        {
            
        }

        public void Return(T item)
        {
            
        }

        /// <summary>
        /// Returns false with a default result when no item is handed out.
        /// </summary>
        public bool TryGet(out T result)
        {
            result = default;
            return false;
        }
    }
}
