/*
 * Root save object that gathers the game's saved sub-states, one field for each area, from general
 * flags and map to quests, shop and buffs.
 */
using System;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Items.Scripts.PickUpItems;
using GeneralPackage.Scripts.AB;
using GeneralPackage.Scripts.Inventory;
using MapManagerPackage.Scripts;

namespace SaveManagerPackage.Scripts.SaveStates
{
    [Serializable]
    public class GameState : ISaveState
    {
        /// <summary>
        /// Holds the save version number alongside consent, ad, player name and rate flags.
        /// </summary>
        public GeneralState GeneralState;
        public MapSwitchState MapSwitchState;
        public TutorialState TutorialState;
        public InventoryState InventoryState;
        public SettingsState SettingsState;
        public StatisticState StatisticState;
        public BuildingsState BuildingsState;
        public PickUpItemsState PickUpItemsState;
        public PassiveIncomeState PassiveIncomeState;
        public MatchState MatchState;
        public QuestsState QuestsState;
        public MiningObjectsState MiningObjectsState;
        /// <summary>
        /// Shop state wraps just the chest timing state.
        /// </summary>
        public ShopState ShopState;
        public BuffsState GeneralBuffsState;
        public ABState ABState;
    }
}
