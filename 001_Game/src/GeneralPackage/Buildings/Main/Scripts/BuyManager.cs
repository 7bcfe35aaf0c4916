using System;
using Game.Scripts.Buffs;
using GeneralPackage.Scripts.Inventory;
using SaveManagerPackage.Scripts.SaveStates;

namespace GeneralPackage.Buildings.Main.Scripts
{
    public static class BuyManager
    {
        public static Action<BuildingAsset> OnBuyBuilding;
        public static Action<BuffAsset> OnBuyPlayerBuff;
        
        public static bool TryForceBuy(BuildingAsset asset)
        {
            if (asset == null)
                return false;
            
            global::BuildingPlaceMechanics.Scripts.BuildingPlaceState state = 
                SaveManager.GameState.BuildingsState.TryGet(asset.Id, out BuildingState buildingState) ? buildingState.BuildingPlaceState : null;
            if (TryBuy(asset, state))
            {
                // Bought outright: nothing is left to pay, and the building stands.
                state.LeftToBuildItem.Count = 0;
                state.IsPlaced = true;
                SaveManager.Save();
                // The event fires only when the state lookup returned a BuildingPlaceState.
                OnBuyBuilding?.Invoke(asset);
                return true;
            } 
            
            return false;
        }
        
        public static bool TryBuy(BuildingAsset asset, global::BuildingPlaceMechanics.Scripts.BuildingPlaceState state)
        {
            // This only checks that both arguments are non-null; no cost is spent.
            return asset != null && state != null;
        }

        public static bool CanBuy(BuffAsset asset)
        {
            // A buff counts as buyable only while no saved state with its id exists yet; the states
            // whose time is over go first.
            SaveManager.GameState.GeneralBuffsState.TryRemoveOldBuffs();
            return asset != null && !SaveManager.GameState.GeneralBuffsState.TryGet(asset.Id, out _);
        }
        
        public static void ForceBuy(BuffAsset asset)
        {
            // This skips any cost check: the buff's saved state is created and the buy event fires.
            // The buff is added before its saved state is asked for, so the state is the buff's own.
            OnBuyPlayerBuff?.Invoke(asset);
            SaveManager.GameState.GeneralBuffsState.TryGetOrCreateNew(asset.Id);
        }

        public static bool TryBuy(BuffAsset asset, ChangeCostLogic changeCostLogic)
        {
            // Items are spent first; the buff's saved state is created only once they are paid.
            if (!InventoryManager.HasEnough(changeCostLogic.CurrentCost))
                return false;
            
            InventoryManager.Withdraw(changeCostLogic.CurrentCost);
            OnBuyPlayerBuff?.Invoke(asset);
            
            SaveManager.GameState.GeneralBuffsState.TryGetOrCreateNew(asset.Id);
            return true;
        }
    }
}
