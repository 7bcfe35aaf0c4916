using System.Collections.Generic;
using GeneralPackage.Scripts.Inventory;
using MapManagerPackage.Scripts.Conditions;

namespace BuildingPlaceMechanics.Scripts
{
    /// <summary>
    /// What a construction site needs of the asset it builds: its id, its cost and when the site
    /// shows and when it is locked.
    /// </summary>
    public interface IBuildingPlaceAsset
    {
        string GetId { get; }
        ItemInstance GetCost { get; }
        List<ConditionData> GetShowPlaceConditions { get; }
        List<ConditionData> GetLockPlaceConditions { get; }
    }
}
