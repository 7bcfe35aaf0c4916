/*
 * One resource counter entry: item, amount, and a visibility time defaulting to 2.
 */
using GeneralPackage.Scripts.Inventory;

namespace GeneralPackage.Scripts.UI.ResourceCounter
{
    public class ResourceCounterData
    {
        public ItemAsset itemAsset;
        public double value;
        public float timeVisibility = 2;
    }
}
