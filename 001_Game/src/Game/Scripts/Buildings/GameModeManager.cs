/*
 * Keeps the one current game mode in static state and switches between modes. StartMode sends each
 * mode to its own starter, and every starter except Finish does nothing if that mode is already
 * current. ChangeMode first takes down the current mode, then sets up the new one, then stores it
 * and raises OnModeUpdated. Modes other than Play and Finish are shown by enabling a scene whose
 * name is the mode's enum name.
 */
namespace Game.Scripts.Buildings
{
    using System;
    using GeneralPackage.Scripts.Common.SceneLoadner;
    using Game.Scripts.Clone;
    using Game.Scripts.Managers;
    using UI;
    using UnityEngine;

    public static class GameModeManager
    {
        public static GameMode Mode => _mode;
        
        private static GameMode _mode;

        /// <summary>
        /// Starts as an empty delegate so Invoke needs no null check. Handlers run after the new
        /// mode is stored, so Mode already returns it inside them.
        /// </summary>
        public static Action<GameMode> OnModeUpdated = delegate { };

        public static void StartMode(GameMode mode)
        {
            switch (mode)
            {
                case GameMode.Play:
                    StartPlay();
                    break;
                case GameMode.Bar:
                    StartBar();
                    break;
                case GameMode.Shop:
                    StartShop();
                    break;
                case GameMode.Scoreboard:
                    StartScoreboard();
                    break;
                case GameMode.Settings:
                    StartSettings();
                    break;
                case GameMode.Finish:
                    StartFinish();
                    break;
                // GameMode.None has no case here, so asking for it only logs this error and leaves
                // the mode unchanged.
                default:
                    Debug.LogErrorFormat("Невозможно начать {0}", mode);
                    break;
            }
        }

        public static void StartPlay()
        {
            if (_mode == GameMode.Play)
                return;

            ChangeMode(GameMode.Play);
        }

        public static void StartBar()
        {
            if (_mode == GameMode.Bar)
                return;

            ChangeMode(GameMode.Bar);
        }

        private static void StartShop()
        {
            if (_mode == GameMode.Shop)
                return;

            ChangeMode(GameMode.Shop);
        }

        private static void StartScoreboard()
        {
            if (_mode == GameMode.Scoreboard)
                return;

            ChangeMode(GameMode.Scoreboard);
        }

        private static void StartSettings()
        {
            if (_mode == GameMode.Settings)
                return;
            
            ChangeMode(GameMode.Settings);
        }
        
        /// <summary>
        /// This starter has no same-mode guard. Calling it while already in Finish hides and shows
        /// the finish UI again and raises OnModeUpdated a second time.
        /// </summary>
        private static void StartFinish()
        {
            ChangeMode(GameMode.Finish);
        }

        /// <summary>
        /// Teardown reads _mode, which still holds the old mode, so the old scene or UI goes away
        /// before the new one appears. _mode is only overwritten after both switches.
        /// </summary>
        private static void ChangeMode(GameMode gameMode)
        {
            switch (_mode)
            {
                case GameMode.Play:
                    if (Canvases.Instance.GameplayCanvas != null)
                        Canvases.Instance.GameplayCanvas.enabled = false;
                    break;
                case GameMode.None:
                case GameMode.Bar:
                case GameMode.Shop:
                case GameMode.Settings:
                case GameMode.Scoreboard:
                    // The scene name comes from the enum value itself, for example GameMode.Shop
                    // disables the scene "Shop".
                    SceneLoader.DisableScene(_mode.ToString());
                    if (Canvases.Instance.GameplayCanvas != null)
                        Canvases.Instance.GameplayCanvas.enabled = false;
                    break;
                case GameMode.Finish:
                    FinishMatchUI.Instance.Hide();
                    if (Canvases.Instance.GameplayCanvas != null)
                        Canvases.Instance.GameplayCanvas.enabled = false;
                    break;

            }

            switch (gameMode)
            {
                case GameMode.Play:
                    if (Canvases.Instance.GameplayCanvas != null)
                        Canvases.Instance.GameplayCanvas.enabled = true;
                    break;
                case GameMode.None:
                case GameMode.Bar:
                case GameMode.Shop:
                case GameMode.Settings:
                case GameMode.Scoreboard:
                    if (Canvases.Instance.GameplayCanvas != null)
                        Canvases.Instance.GameplayCanvas.enabled = false;
                    SceneLoader.EnableScene(gameMode.ToString());
                    break;
                case GameMode.Finish:
                    // The gameplay canvas stays disabled here, because the teardown above has
                    // already turned it off for every old mode.
                    FinishMatchUI.Instance.Show();
                    break;
            }
            
            _mode = gameMode;
            OnModeUpdated.Invoke(_mode);
        }

        /// <summary>
        /// Resets subscribers, because the static event would otherwise keep references to
        /// destroyed objects, and the mode, so the next scene starts its own.
        /// </summary>
        public static void Clear()
        {
            OnModeUpdated = delegate { };
            _mode = GameMode.None;
        }
    }
}
