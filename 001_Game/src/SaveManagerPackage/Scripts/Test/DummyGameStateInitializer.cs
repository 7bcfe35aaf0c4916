
namespace SaveManagerPackage.Scripts.Test
{
    using UnityEngine;

    /// <summary>
    /// Awake is empty, so this component has no effect when added to a scene.
    /// </summary>
    public class DummyGameStateInitializer : MonoBehaviour
    {
        private void Awake()
        {
        }
    }
}
