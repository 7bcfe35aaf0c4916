using System.Collections.Generic;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.Singleton;
using GeneralPackage.UI.Main.Scripts;
using Game.Scripts.Upgrades;
using UnityEngine;

namespace GeneralPackage.Scripts.Controllers
{
    /// <summary>
    /// Sets the floating text over Weaponsmith and KevlarShop buildings to the current upgrade
    /// value, plus the next level's value when one exists.
    /// </summary>
    public class TextUpgradeBuildingsController : Singleton<TextUpgradeBuildingsController>
    {
        /// <summary>
        /// Entries are matched to buildings by BuildingPosition, so every building that passes the
        /// checks in Init needs an entry with its position.
        /// </summary>
        [SerializeField] private List<TextUpgradeBuildingsData<Weapon>> _weaponDatas;
        [SerializeField] private List<TextUpgradeBuildingsData<Armor>> _armorDatas;
        
        [SerializeField] private string _weaponPostfix;
        [SerializeField] private string _armorPostfix;
        
        public void Init()
        {
            var weaponmithBuildings = BuildingHelper.GetBuildingsByBuildingType(BuildingType.Weaponsmith);
            foreach (var building in weaponmithBuildings)
            {
                var emptyBuilding = building as EmptyBuilding;
                
                // A building is skipped unless it is an EmptyBuilding, a save is in progress, and
                // its position is visible.
                if (emptyBuilding != null && SaveHelper.InProgress && SaveHelper.CheckIfBuildingIsVisible(building.Position))
                {
                    var level = emptyBuilding.LvlBuilding;
                
                    var weapon = UpgradeHelper.Find<Weapon>(level);

                    // At max level there is no level + 1 to look up, so only the current value is
                    // shown.
                    if (level >= UpgradeHelper.GetMaxLevelByType<Weapon>())
                        _weaponDatas.Find(x => x.BuildingPosition == emptyBuilding.Pos).Value = $"{weapon.Value:#.###}{_weaponPostfix}";
                    else
                    {
                        var nextWeapon = UpgradeHelper.Find<Weapon>(level + 1);
                        // Find returns null when no entry has this position, and setting Value
                        // would then throw.
                        _weaponDatas.Find(x => x.BuildingPosition == emptyBuilding.Pos).Value =
                            $"{weapon.Value:#.###}{_weaponPostfix} <size=60%>></size> {nextWeapon.Value:#.###}{_weaponPostfix}";
                    }
                }
            }
            
            var kevlarShopBuildings = BuildingHelper.GetBuildingsByBuildingType(BuildingType.KevlarShop);
            foreach (var building in kevlarShopBuildings)
            {
                var emptyBuilding = building as EmptyBuilding;
                
                if (emptyBuilding != null && SaveHelper.InProgress && SaveHelper.CheckIfBuildingIsVisible(building.Position))
                {
                    var level = emptyBuilding.LvlBuilding;
                    
                    var armor = UpgradeHelper.Find<Armor>(level);

                    if (level >= UpgradeHelper.GetMaxLevelByType<Armor>())
                        _armorDatas.Find(x => x.BuildingPosition == emptyBuilding.Pos).Value = $"{armor.Value}{_armorPostfix}";
                    else
                    {
                        var nextArmor = UpgradeHelper.Find<Armor>(level + 1);
                        _armorDatas.Find(x => x.BuildingPosition == emptyBuilding.Pos).Value =
                            $"{armor.Value}{_armorPostfix} <size=60%>></size> {nextArmor.Value}{_armorPostfix}";
                    }
                    
                    UpdateText(emptyBuilding, $"{armor.Value}{_armorPostfix}");
                }
            }
        }
        
        private void UpdateText(EmptyBuilding building, string value)
        {
            // Throws if the building has no FloatingText in its children.
            var floatingText = building.GetComponentInChildren<FloatingText>().Text;
            floatingText.text = value;

            // Cancelling first keeps an earlier pop tween from running against this one.
            LeanTween.cancel(floatingText.gameObject);
            // Pops the text from 1.7x down to normal scale over 0.3 seconds.
            LeanTween.scale(floatingText.gameObject, Vector3.one, 0.3f).setFrom(Vector3.one * 1.7f);
        }
    }
}
