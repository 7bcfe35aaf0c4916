using GeneralPackage.Scripts.Common.Singleton;
using Game.Scripts.Buildings;
using UnityEngine;
using UnityEngine.Rendering;

namespace GeneralPackage.Scripts.Controllers
{
    /// <summary>
    /// Switches fog when the control panel changes game mode.
    /// </summary>
    public class RenderSettingsController : Singleton<RenderSettingsController>
    {
        [SerializeField] private FogData _playModeFogData;
        [SerializeField] private FogData _buildingModeFogData;
        
        public void Init()
        {
            // Needs ControlPanelController to exist before Init runs.
            ControlPanelController.Instance.OnModeUpdated += OnModeUpdated;
        }

        private void OnModeUpdated(GameMode gameMode)
        {
            // Any mode other than Building or Battle keeps the current fog.
            switch (gameMode)
            {
                case GameMode.Building:
                    SetFogData(_buildingModeFogData);
                    break;
                case GameMode.Battle:
                    SetFogData(_playModeFogData);
                    break;
            }
        }
        
        private void SetFogData(FogData fogData)
        {
            RenderSettings.fog = fogData.Data;
            RenderSettings.fogColor = fogData.Color;
        }
        
        private void OnDestroy()
        {
            // The panel may be destroyed first, so it is checked before unsubscribing.
            if(ControlPanelController.Instance != null)
                ControlPanelController.Instance.OnModeUpdated -= OnModeUpdated;
        }
    }
}
