/*
 * Switches the scene's fog between two serialized settings as the game mode changes between
 * Building and Play. Switching starts only once Init subscribes to the static mode event, and
 * OnDestroy removes that subscription.
 */
using GeneralPackage.Scripts.Common.Singleton;
using Game.Scripts.Buildings;
using UnityEngine;

namespace GeneralPackage.Scripts.Controllers
{
    public class RenderSettingsController : Singleton<RenderSettingsController>
    {
        [SerializeField] private FogData _playModeFogData;
        [SerializeField] private FogData _buildingModeFogData;
        
        public void Init()
        {
            GameModeManager.OnModeUpdated += OnModeUpdated;
        }

        private void OnModeUpdated(GameMode gameMode)
        {
            // Any mode other than Building or Play keeps the current fog.
            switch (gameMode)
            {
                case GameMode.Building:
                    SetFogData(_buildingModeFogData);
                    break;
                case GameMode.Play:
                    SetFogData(_playModeFogData);
                    break;
            }
        }
        
        private void SetFogData(FogData fogData)
        {
            // Only the fog's on/off state and its color change; density and the other fog settings
            // keep their current values.
            RenderSettings.fog = fogData.IsActive;
            RenderSettings.fogColor = fogData.Color;
        }
        
        private void OnDestroy()
        {
            GameModeManager.OnModeUpdated -= OnModeUpdated;
        }
    }
}
