using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Items.Scripts.PickUpItems;
using GeneralPackage.Scripts.AB;
using GeneralPackage.Scripts.Inventory;
using MapManagerPackage.Scripts;
using SaveManagerPackage.Scripts.SaveStates;
using UnityEngine;

namespace GeneralPackage
{
    /// <summary>
    /// Holds the one GameState of the game. It is read from PlayerPrefs as JSON on first use and
    /// written back by Save, so it survives a restart.
    /// </summary>
    public static class SaveManager
    {
        private const string SaveKey = "GameState";

        private static GameState _gameState;
        private static bool _isNewPlayer;

        /// <summary>
        /// Loaded on first use, with every section present.
        /// </summary>
        public static GameState GameState
        {
            get
            {
                if (_gameState == null)
                    Load();

                return _gameState;
            }
        }

        /// <summary>
        /// True when there was no save to load, that is in the player's first session.
        /// </summary>
        public static bool IsNewPlayer
        {
            get
            {
                if (_gameState == null)
                    Load();

                return _isNewPlayer;
            }
        }

        public static void Save()
        {
            PlayerPrefs.SetString(SaveKey, JsonUtility.ToJson(GameState));
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Forgets the state held from an earlier start of the player, so each start reads the save
        /// again.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
        private static void ClearLoaded()
        {
            _gameState = null;
        }

        private static void Load()
        {
            string json = PlayerPrefs.GetString(SaveKey, string.Empty);
            _isNewPlayer = string.IsNullOrEmpty(json);
            _gameState = _isNewPlayer ? new GameState() : JsonUtility.FromJson<GameState>(json);

            CreateMissingSections(_gameState);
        }

        /// <summary>
        /// A new save has no sections yet, and an older one lacks the sections added after it was
        /// written.
        /// </summary>
        private static void CreateMissingSections(GameState gameState)
        {
            gameState.GeneralState ??= new GeneralState();
            gameState.MapSwitchState ??= new MapSwitchState();
            gameState.TutorialState ??= new TutorialState();
            gameState.InventoryState ??= new InventoryState();
            gameState.SettingsState ??= new SettingsState();
            gameState.StatisticState ??= new StatisticState();
            gameState.BuildingsState ??= new BuildingsState();
            gameState.PickUpItemsState ??= new PickUpItemsState();
            gameState.PassiveIncomeState ??= new PassiveIncomeState();
            gameState.MatchState ??= new MatchState();
            gameState.QuestsState ??= new QuestsState();
            gameState.MiningObjectsState ??= new MiningObjectsState();
            gameState.ShopState ??= new ShopState();
            gameState.GeneralBuffsState ??= new BuffsState();
            gameState.ABState ??= new ABState();
        }
    }
}
