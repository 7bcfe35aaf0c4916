using System;
using System.Collections.Generic;
using Game.Scripts.Buildings;
using GeneralPackage;
using GeneralPackage.Scripts.Common;
using MapManagerPackage.Scripts.Conditions;
using MapManagerPackage.Scripts.UI;
using UnityEngine.SceneManagement;

namespace MapManagerPackage.Scripts
{
    public static class MapSwitchManager
    {
        /// <summary>
        /// Static, so this state lives for the whole session and is shared by every caller, not
        /// reset when a scene unloads.
        /// </summary>
        private static MapSwitchState mapSwitchState;
        
        private static string _mapSwitchName;
        /// <summary>
        /// Read-only from outside; only this class can change the name behind it.
        /// </summary>
        public static string MapSwitchName => _mapSwitchName;

        private static MapProgressType _mapProgressType;
        private static ConditionSubscriber _winSubscriber;
        private static ConditionSubscriber _loseSubscriber;

        /// <summary>
        /// How far the current map is: played, won or lost.
        /// </summary>
        public static MapProgressType MapProgressType => _mapProgressType;

        public static Action<MapProgressType> OnMapProgressTypeChanged = delegate { };

        private static List<MapAsset> Maps => GeneralSettings.Instance.Maps;

        /// <summary>
        /// Opens the saved map, or the first one when none is saved.
        /// </summary>
        public static void Load()
        {
            mapSwitchState = SaveManager.GameState.MapSwitchState;

            if (Maps.Exists(map => map.SceneName == mapSwitchState.CurrentScene))
                StartLoadScene(mapSwitchState.CurrentScene, false);
            else
                LoadStartScene();
        }

        public static void LoadStartScene()
        {
            StartLoadScene(Maps[0].SceneName, false);
        }

        private static void LoadScene(string sceneName)
        {
            mapSwitchState.CurrentScene = sceneName;
            SaveManager.Save();
            SceneManager.LoadScene(sceneName);
        }

        /// <summary>
        /// The game has no fade screen, so the map loads at once either way.
        /// </summary>
        public static void StartLoadScene(string sceneName, bool isUseFade)
        {
            _mapSwitchName = sceneName;
            OnFadeIn();
        }

        private static void OnFadeIn()
        {
            Clear();
            LoadScene(_mapSwitchName);
        }

        /// <summary>
        /// Drops what the map being left holds: the mode listeners, the mode and the map's progress.
        /// </summary>
        private static void Clear()
        {
            GameModeManager.Clear();
            _winSubscriber?.Clear();
            _loseSubscriber?.Clear();
            _mapProgressType = MapProgressType.None;
        }

        public static void Reload()
        {
            StartLoadScene(mapSwitchState.CurrentScene, true);
        }

        /// <summary>
        /// After the last map comes the first one again.
        /// </summary>
        public static void LoadNextMap()
        {
            var index = Maps.FindIndex(map => map.SceneName == mapSwitchState.CurrentScene);
            StartLoadScene(Maps[(index + 1) % Maps.Count].SceneName, true);
        }

        /// <summary>
        /// Starts the current map: it is played until its win or its lose conditions are met.
        /// </summary>
        public static void StartMap()
        {
            mapSwitchState = SaveManager.GameState.MapSwitchState;
            SetMapProgressType(MapProgressType.Play);
            var map = Maps.Find(item => item.SceneName == mapSwitchState.CurrentScene);

            if (map == null)
                return;

            _winSubscriber = Subscribe(map.WinConditions, MapProgressType.Win);
            _loseSubscriber = Subscribe(map.LoseConditions, MapProgressType.Lose);
        }

        private static ConditionSubscriber Subscribe(List<ConditionData> conditions, MapProgressType result)
        {
            if (conditions == null || conditions.Count == 0)
                return null;

            var subscriber = new ConditionSubscriber(conditions);
            subscriber.AddAction(() => OnMapFinished(result)).Subscribe();
            return subscriber;
        }

        private static void OnMapFinished(MapProgressType result)
        {
            if (_mapProgressType == MapProgressType.Play)
                SetMapProgressType(result);
        }

        private static void SetMapProgressType(MapProgressType mapProgressType)
        {
            _mapProgressType = mapProgressType;
            OnMapProgressTypeChanged.Invoke(mapProgressType);
        }
    }
}
