using System.Linq;
using Game.Scripts.Buffs;
using Game.Scripts.Buildings;
using Game.Scripts.Clone;
using Game.Scripts.Controllers;
using Game.Scripts.UI.Shop;
using Game.Scripts.Upgrades;
using GeneralPackage.Scripts.Ads;
using GeneralPackage.Scripts.Common.Purchases;
using GeneralPackage.Scripts.Common.ToolTips;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.UI;
using MapManagerPackage.Scripts;
using Tutorial;
using UnityEngine;

namespace Game.Scripts.Managers
{
    /// <summary>
    /// Starts the map scene: each controller's Init in the order their dependencies need, then every IPostInit,
    /// then the map and the match. A controller the scene lacks is skipped.
    /// </summary>
    public class GameSceneInitializer : MonoBehaviour
    {
        private const int TargetFrameRate = 60;

        /// <summary>
        /// The level's objects, woken once the current quest runs.
        /// </summary>
        [SerializeField] private GameObject _level;

        private void Start()
        {
            Application.targetFrameRate = TargetFrameRate;

            if (StartMatchController.IsAwake) StartMatchController.Instance.Prepare();
            if (UIFactory.IsAwake) UIFactory.Instance.Init();
            if (CameraController.IsAwake) CameraController.Instance.Init();
            if (RenderSettingsController.IsAwake) RenderSettingsController.Instance.Init();

            if (EnemyViewsController.IsAwake) EnemyViewsController.Instance.Init();
            if (MatchInfoController.IsAwake) MatchInfoController.Instance.Init();
            if (MatchInfoUI.IsAwake) MatchInfoUI.Instance.Init();

            if (BuffController.IsAwake)
            {
                BuffController.Instance.Init();
                PurchaseController.Activate();
            }
            // The shop's scene stays hidden until Shop mode, so its ShopUI is not awake yet.
            var shop = FindObjectOfType<ShopUI>(true);
            if (shop != null) shop.Init();
            if (UpgradeController.IsAwake) UpgradeController.Instance.Init();
            if (PassiveIncomeController.IsAwake) PassiveIncomeController.Instance.Init();
            if (QuestsController.IsAwake) QuestsController.Instance.Init();

            if (_level != null) _level.SetActive(true);

            var player = FindObjectOfType<Player>();
            if (player != null)
            {
                player.Init();
                if (TutorialController.IsAwake) TutorialController.Instance.Init(player);
            }
            // The sides' first leaders, at their spawn points, before the rival brains look for them.
            if (CloneLeaderController.IsAwake)
                foreach (CloneSide side in System.Enum.GetValues(typeof(CloneSide)))
                    if (CloneLeaderController.GetLeaderSpawnData(side) is { SpawnPoint: { } point })
                        CloneLeaderController.TryInstantiate(side, point.position);
            if (Arena.IsAwake) Arena.Instance.Init();

            foreach (var postInit in FindObjectsOfType<MonoBehaviour>().OfType<IPostInit>().ToArray())
                postInit.Init();

            if (TextUpgradeBuildingsController.IsAwake) TextUpgradeBuildingsController.Instance.Init();
            if (EnemyBrainController.IsAwake) EnemyBrainController.Instance.Init();
            if (BossController.IsAwake) BossController.Instance.Init();
            if (SpawnRewardsController.IsAwake) SpawnRewardsController.Instance.Init();
            if (AdsChestController.IsAwake) AdsChestController.Instance.Init();
            if (AdsBuffButtonController.IsAwake) AdsBuffButtonController.Instance.Init();
            if (AdsBuildingPlaceController.IsAwake) AdsBuildingPlaceController.Instance.Init();

            // The ads persist over map loads and are started once.
            if (AdsController.IsAwake && !AdsController.Instance.IsSdkInitialized) AdsController.Instance.Init();

            MapSwitchManager.StartMap();
            if (StartMatchController.IsAwake) StartMatchController.Instance.Init();
        }
    }
}
