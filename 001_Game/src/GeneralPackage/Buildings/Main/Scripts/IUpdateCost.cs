/*
 * Lets a type receive a new cost given as an item instance.
 */
using GeneralPackage.Scripts.Inventory;

namespace GeneralPackage.Buildings.Main.Scripts
{
    public interface IUpdateCost
    {
        void UpdateCost(ItemInstance cost);
    }
}
