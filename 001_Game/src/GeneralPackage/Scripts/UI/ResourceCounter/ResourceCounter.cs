using TMPro;
using UnityEngine;

namespace GeneralPackage.Scripts.UI.ResourceCounter
{
    /// <summary>
    /// Text over a point of the scene that counts up the items collected there.
    /// </summary>
    public class ResourceCounter
    {
        private readonly GameObject _textObject;

        public ResourceCounter(Transform followPoint)
        {
            _textObject = new GameObject(nameof(ResourceCounter));
            _textObject.transform.SetParent(followPoint, false);

            Collect = new ResourceCounterGroup(_textObject.AddComponent<TextMeshPro>());
        }

        /// <summary>
        /// Sums of the items collected at the point.
        /// </summary>
        public ResourceCounterGroup Collect { get; }
    }
}
