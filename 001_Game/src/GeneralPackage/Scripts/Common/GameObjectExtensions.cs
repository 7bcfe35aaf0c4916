using UnityEngine;

namespace GeneralPackage.Scripts.Common
{
    public static class GameObjectExtensions
    {
        /// <summary>
        /// Sets the layer on the object and on everything below it.
        /// </summary>
        public static void SetLayerInChildren(this GameObject gameObject, int layer)
        {
            gameObject.layer = layer;

            foreach (Transform child in gameObject.transform)
            {
                child.gameObject.SetLayerInChildren(layer);
            }
        }
    }
}
