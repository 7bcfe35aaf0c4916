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
    /// Sets the text over each configured building to the value of the player's weapon or armor and, while
    /// it is still ahead, of the one paired with it; again on each upgrade.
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
            UpgradeController.Instance.OnUpgrade += UpdateTexts;
            UpdateTexts();
        }

        private void OnDestroy()
        {
            if (UpgradeController.IsAwake)
                UpgradeController.Instance.OnUpgrade -= UpdateTexts;
        }

        private void UpdateTexts()
        {
            var weapon = UpgradeController.Instance.GetPlayerWeapons()[0];
            var armor = UpgradeController.Instance.GetPlayerArmor();

            // Each entry pairs a building with the weapon it shows; a building hidden in the scene
            // is skipped.
            foreach (var data in _weaponDatas)
            {
                var emptyBuilding = data.EmptyBuilding;
                
                if (emptyBuilding != null && emptyBuilding.gameObject.activeInHierarchy)
                    UpdateText(emptyBuilding, GetText(weapon.Damage, data.Object.Damage, _weaponPostfix));
            }
            
            foreach (var data in _armorDatas)
            {
                var emptyBuilding = data.EmptyBuilding;
                
                if (emptyBuilding != null && emptyBuilding.gameObject.activeInHierarchy)
                    UpdateText(emptyBuilding, GetText(armor.MaxHp, data.Object.MaxHp, _armorPostfix));
            }
        }

        /// <summary>
        /// The current value, and the paired one while it is ahead: "10 dmg > 20 dmg".
        /// </summary>
        private static string GetText(float current, float paired, string postfix) => paired > current
            ? $"{current:#.###}{postfix} <size=60%>></size> {paired:#.###}{postfix}"
            : $"{current:#.###}{postfix}";
        
        private void UpdateText(EmptyBuilding building, string value)
        {
            // Throws if the building has no text label.
            var floatingText = building.Text;
            building.SetText(value);

            // Cancelling first keeps an earlier pop tween from running against this one.
            LeanTween.cancel(floatingText.gameObject);
            // Pops the text from 1.7x down to normal scale over 0.3 seconds.
            LeanTween.scale(floatingText.gameObject, Vector3.one, 0.3f).setFrom(Vector3.one * 1.7f);
        }
    }
}
