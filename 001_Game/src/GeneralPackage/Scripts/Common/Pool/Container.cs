using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GeneralPackage.Scripts.Common.Pool
{
    /// <summary>
    /// Pool of one prefab: hands out a deactivated instance when there is one, otherwise
    /// instantiates the prefab. An instance is in use while its object is active.
    /// </summary>
    public class Container<T> where T : Component
    {
        private readonly T _prefab;
        private readonly Transform _root;
        private readonly List<T> _items = new List<T>();

        /// <summary>
        /// The root holds returned instances that are taken off their parent.
        /// </summary>
        public Container(T prefab, Transform root)
        {
            _prefab = prefab;
            _root = root;
        }

        public IEnumerable<T> ActiveItems => _items.Where(item => item != null && item.gameObject.activeSelf);

        /// <summary>
        /// With an itemType only a deactivated instance of that type is reused; a new instance is
        /// always of the prefab's type.
        /// </summary>
        public T GetValue(Type itemType = null)
        {
            // Instances destroyed with their scene or parent are dropped.
            _items.RemoveAll(item => item == null);

            foreach (T item in _items)
            {
                if (item.gameObject.activeSelf || (itemType != null && !itemType.IsInstanceOfType(item)))
                    continue;

                item.gameObject.SetActive(true);
                return item;
            }

            T created = Object.Instantiate(_prefab);
            _items.Add(created);
            return created;
        }

        /// <summary>
        /// Deactivates the instance for reuse. Without needToDestroyOnParent it is moved under the
        /// pool root, so destroying its current parent does not take it along; with deleteOnly it
        /// is destroyed and leaves the pool instead.
        /// </summary>
        public void SetObject(T item, bool needToDestroyOnParent = true, bool deleteOnly = false)
        {
            if (deleteOnly)
            {
                _items.Remove(item);
                Object.Destroy(item.gameObject);
                return;
            }

            if (!needToDestroyOnParent)
                item.transform.SetParent(_root);

            item.gameObject.SetActive(false);
        }
    }
}
