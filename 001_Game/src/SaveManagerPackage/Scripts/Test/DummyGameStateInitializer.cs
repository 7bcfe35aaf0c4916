
namespace SaveManagerPackage.Scripts.Test
{
    using GeneralPackage.Scripts.Inventory;
    using UnityEngine;

    /// <summary>
    /// Loads the save and the inventory for a map scene started without the loading scene.
    /// </summary>
    public class DummyGameStateInitializer : MonoBehaviour
    {
        private void Awake()
        {
            InventoryManager.Load();
        }
    }
}
