using System.Collections.Generic;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.Singleton;
using Game.Scripts.Upgrades;
using TMPro;
using UnityEngine;

namespace GeneralPackage.Scripts.Controllers
{
    /// <summary>
    /// Sets the text over each configured building to the value of the weapon or armor paired
    /// with it.
    /// </summary>
    public class TextUpgradeBuildingsController : Singleton<TextUpgradeBuildingsController>
    {
        /// <summary>
        /// Each entry names the building whose text shows its payload's value.
        /// </summary>
        [SerializeField] private List<TextUpgradeBuildingsData<Weapon>> _weaponDatas;
        [SerializeField] private List<TextUpgradeBuildingsData<Armor>> _armorDatas;
        
        [SerializeField] private string _weaponPostfix;
        [SerializeField] private string _armorPostfix;
        
        public void Init()
        {
            // Each entry pairs a building with the weapon it shows; a building hidden in the scene
            // is skipped.
            foreach (var data in _weaponDatas)
            {
                var emptyBuilding = data.EmptyBuilding;
                
                if (emptyBuilding != null && emptyBuilding.gameObject.activeInHierarchy)
                    UpdateText(emptyBuilding, $"{data.Object.Damage:#.###}{_weaponPostfix}");
            }
            
            foreach (var data in _armorDatas)
            {
                var emptyBuilding = data.EmptyBuilding;
                
                if (emptyBuilding != null && emptyBuilding.gameObject.activeInHierarchy)
                    UpdateText(emptyBuilding, $"{data.Object.MaxHp}{_armorPostfix}");
            }
        }
        
        private void UpdateText(EmptyBuilding building, string value)
        {
            // Throws if the building has no text label in its children.
            var floatingText = building.GetComponentInChildren<TextMeshProUGUI>();
            floatingText.text = value;

            // Cancelling first keeps an earlier pop tween from running against this one.
            LeanTween.cancel(floatingText.gameObject);
            // Pops the text from 1.7x down to normal scale over 0.3 seconds.
            LeanTween.scale(floatingText.gameObject, Vector3.one, 0.3f).setFrom(Vector3.one * 1.7f);
        }
    }
}
