/*
 * Shows the second floor only while activated and only in Bar or Play mode. It follows
 * GameModeManager's mode changes for the whole life of the object. While in Play it also follows
 * the player's teleport destination: the floor hides when the destination is None and rechecks its
 * view otherwise. The destination handler is added on each entry into Play and removed on any
 * other mode.
 */
namespace Game.Scripts.Buildings
{
    using GeneralPackage.Scripts.UI;
    using MapManagerPackage.Scripts.Conditions;
    using UnityEngine;

    public class SecondFloorVisibility : ActivateView
    {
        /// <summary>
        /// The player's unit data, whose teleport destination this floor follows.
        /// </summary>
        private static Clone.AI.UnitData PlayerData => Object.FindObjectOfType<Player>().Data;

        private void Awake()
        {
            GameModeManager.OnModeUpdated += OnModeUpdated;
            
            // Init is called after subscribing because OnModeUpdated only reports later changes. A
            // scene that loads while already in Play needs this initial check.
            Init();
        }

        private void Init()
        {
            if (GameModeManager.Mode == GameMode.Play)
            {
                OnTeleportDestinationTypeChanged(PlayerData.TeleportDestinationType);
                
                PlayerData.OnTeleportDestinationTypeChanged += OnTeleportDestinationTypeChanged;
            }
        }

        private void OnModeUpdated(GameMode mode)
        {
            UpdateView();

            // GameModeManager skips Play-to-Play changes, and every other mode removes the
            // handler. So the handler is attached at most once at a time.
            if (mode == GameMode.Play)
            {
                OnTeleportDestinationTypeChanged(PlayerData.TeleportDestinationType);
                
                PlayerData.OnTeleportDestinationTypeChanged += OnTeleportDestinationTypeChanged;
            }
            else
            {
                PlayerData.OnTeleportDestinationTypeChanged -= OnTeleportDestinationTypeChanged;
            }
        }
        
        private void OnTeleportDestinationTypeChanged(TeleportDestinationType teleportDestinationType)
        {
            // None hides the floor whatever the mode or activation state. Any other destination
            // goes through UpdateView's checks.
            if (teleportDestinationType == TeleportDestinationType.None)
                Hide();
            else
                UpdateView();
        }

        private void UpdateView()
        {
            // When the view is not activated, nothing is shown or hidden, and the current
            // visibility stays as it is.
            if (IsActivate)
            {
                if (GameModeManager.Mode == GameMode.Bar || GameModeManager.Mode == GameMode.Play)
                {
                    Show();
                }
                else
                {
                    Hide();
                }
            }
        }

        private void OnDestroy()
        {
            GameModeManager.OnModeUpdated -= OnModeUpdated;
            // Removing a handler that was never added is harmless, so both are removed
            // unconditionally, while the player is still there.
            var player = Object.FindObjectOfType<Player>();
            if (player != null)
                player.Data.OnTeleportDestinationTypeChanged -= OnTeleportDestinationTypeChanged;
        }
    }
}
