using UnityEngine;

namespace GeneralPackage.Scripts.Common.Extensions
{
    /// <summary>
    /// Helpers for a transform and its children.
    /// </summary>
    public static class TransformExtensions
    {
        /// <summary>
        /// Zeroes the local position and rotation, and the local scale too unless keepScale, which
        /// hides the object.
        /// </summary>
        public static void SetZero(this Transform transform, bool keepScale)
        {
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;

            if (!keepScale)
                transform.localScale = Vector3.zero;
        }

        /// <summary>
        /// Destroys every child: at the end of the frame, or at once with immediate.
        /// </summary>
        public static void RemoveAllChildren(this Transform transform, bool immediate)
        {
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                GameObject child = transform.GetChild(i).gameObject;

                if (immediate)
                    Object.DestroyImmediate(child);
                else
                    Object.Destroy(child);
            }
        }

        /// <summary>
        /// The first T on this object or below it, inactive ones included; null when there is none.
        /// </summary>
        public static T TryGetComponentInChildren<T>(this Transform transform)
        {
            return transform.GetComponentInChildren<T>(true);
        }

        /// <summary>
        /// Instantiates the prefab as a child, keeping the prefab's local placement.
        /// </summary>
        public static T InstantiateChildObject<T>(this Transform parent, T prefab) where T : Object
        {
            return Object.Instantiate(prefab, parent);
        }

        /// <summary>
        /// The first object with this name anywhere below the transform; null when there is none.
        /// </summary>
        public static GameObject GetChildByName(this Transform transform, string name)
        {
            foreach (Transform child in transform)
            {
                if (child.name == name)
                    return child.gameObject;

                GameObject found = child.GetChildByName(name);

                if (found != null)
                    return found;
            }

            return null;
        }
    }
}
