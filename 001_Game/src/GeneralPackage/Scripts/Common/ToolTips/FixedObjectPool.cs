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

        private T _prefab;
        private Transform _parent;
        private List<T> _items;

        public void Init(T prefab, Transform parent, int maxCount)
        {
            _prefab = prefab;
            _parent = parent;
            _maxCount = maxCount;
            _queue = new Queue<T>();
            _items = new List<T>();
        }

        /// <summary>
        /// The item is deactivated and waits in the queue for the next TryGet.
        /// </summary>
        public void Return(T item)
        {
            item.gameObject.SetActive(false);
            _queue.Enqueue(item);
        }

        /// <summary>
        /// Returns false with a default result when no item is handed out.
        /// </summary>
        public bool TryGet(out T result)
        {
            if (_queue.Count > 0)
            {
                result = _queue.Dequeue();
                result.gameObject.SetActive(true);
                return true;
            }

            // A new item is made only while fewer than _maxCount exist.
            if (_items.Count < _maxCount)
            {
                result = Object.Instantiate(_prefab, _parent);
                result.Inject(this);
                _items.Add(result);
                return true;
            }

            result = default;
            return false;
        }

        /// <summary>
        /// Destroys every item the pool made, handed out or waiting.
        /// </summary>
        public void Clear()
        {
            foreach (T item in _items)
            {
                if (item != null)
                    Object.Destroy(item.gameObject);
            }

            _items.Clear();
            _queue.Clear();
    }
}
}
