using System;
using System.Collections.Generic;
using Game.Scripts.Buffs;
using Game.Scripts.Managers;
using GeneralPackage.Scripts.Ads;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.Purchases;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.Inventory;
using MapManagerPackage.Scripts.Loading;
using TestPlayerMovementPackage.Scripts.Player;
using UnityEngine;

namespace Start
{
    /// <summary>
    /// The game's scenes, built in code as a scene file would build them: objects, the game's components and their
    /// serialized values; and the assets the game loads from Resources. Missing art is left blank.
    /// </summary>
    public static class Scenes
    {
        public const string Loading = "Loading";
        public const string Arena = "Arena";

        /// <summary>The roots of the modes that own a scene, named after their GameMode, kept loaded and inactive.</summary>
        public static readonly string[] ModeScenes = { "Bar", "Shop", "Settings", "Scoreboard" };

        /// <summary>Starts the player on the first scene.</summary>
        public static void Boot()
        {
            RegisterAssets();
            Host.Scenes = new List<string> { Loading, Arena };
            Host.Boot(typeof(LoadingManager).Assembly, Build, Loading);
        }

        public static void Build(string scene)
        {
            switch (scene)
            {
                case Loading:
                    BuildLoading();
                    break;
                case Arena:
                    BuildArena();
                    break;
                default:
                    throw new ArgumentException($"No scene '{scene}' in the build", nameof(scene));
            }
        }

        #region Assets

        /// <summary>Puts the assets the game loads by path into Resources, as the Resources folders would hold them.</summary>
        private static void RegisterAssets()
        {
            var coin = RegisterItem(InventoryManager.CoinId);
            var gem = RegisterItem(InventoryManager.GemId);
            RegisterGeneralSettings(coin, gem);
            Resources.Assets[nameof(BuffLibrary)] = Host.Set(ScriptableObject.CreateInstance<BuffLibrary>(), "List", new List<BuffAsset>());
        }

        /// <summary>An item asset in the Resources folder "Items", found there by its id.</summary>
        private static ItemAsset RegisterItem(string id)
        {
            var item = Host.Set(ScriptableObject.CreateInstance<ItemAsset>(), "Id", id);
            Host.Set(item, "Sprite", new Sprite());
            item.name = id;
            Resources.Assets[$"Items/{id}"] = item;
            return item;
        }

        private static void RegisterGeneralSettings(ItemAsset coin, ItemAsset gem)
        {
            var settings = ScriptableObject.CreateInstance<GeneralSettings>();
            Host.Set(settings, "AdsSettings", AdsSettings());
            Host.Set(settings, "PurchaseSettings", Host.Set(ScriptableObject.CreateInstance<PurchaseSettingsAsset>(), "PurchaseAssets", new List<PurchaseAsset>()));
            Host.Set(settings, "StartItems", new List<ItemInstance>());
            Host.Set(settings, "NameColorDatas", new List<NameColorData>());
            Host.Set(settings, "ScoreboardMoneyFactors", new List<SideAndFactorData>());
            Host.Set(settings, "CoinAsset", coin);
            Host.Set(settings, "GemAsset", gem);
            Host.Set(settings, "DefaultPlayerName", "Player");
            Resources.Assets[nameof(GeneralSettings)] = settings;
        }

        /// <summary>Ads settings with one ad unit of each format per platform.</summary>
        private static AdsSettingsAsset AdsSettings()
        {
            var ads = ScriptableObject.CreateInstance<AdsSettingsAsset>();
            Host.Set(ads, "ApplovinSDKKey", "local");
            foreach (var platform in new[] { "IOS", "Android" })
            {
                Host.Set(ads, $"{platform}_RewardedAdUnitId", $"{platform}-rewarded");
                Host.Set(ads, $"{platform}_InterstitialAdUnitId", $"{platform}-interstitial");
                Host.Set(ads, $"{platform}_BannerAdUnitId", $"{platform}-banner");
            }
            Host.Set(ads, "EnabledFeatures", new List<GeneralFeatures>());
            return ads;
        }

        #endregion

        #region Scenes

        private static void BuildLoading()
        {
            BuildCamera();
            new GameObject("LoadingManager").AddComponent<LoadingManager>();
        }

        /// <summary>The arena: the camera, the canvases, the ads and the mode scenes' roots.</summary>
        private static void BuildArena()
        {
            BuildCamera();
            BuildCanvases();
            new GameObject("AdsController").AddComponent<AdsController>();
            foreach (var mode in ModeScenes)
                new GameObject(mode).SetActive(false);
        }

        private static void BuildCamera()
        {
            var cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };
            cameraObject.transform.position = new Vector3(0, 12, -10);
            cameraObject.transform.rotation = Quaternion.Euler(50, 0, 0);
            var camera = cameraObject.AddComponent<Camera>();
            var shaker = Host.Set(cameraObject.AddComponent<CameraShaker>(), "_shakeAmount", 0.5f);
            Host.Set(shaker, "_shakePeriodTime", 0.3f);
            Host.Set(shaker, "_dropOffTime", 0.5f);
            Host.Set(shaker, "_axis", Vector3.forward);
            var controller = cameraObject.AddComponent<CameraController>();
            Host.Set(controller, "_camera", camera);
            Host.Set(controller, "_cameraShaker", shaker);
        }

        /// <summary>The canvases, with the gameplay canvas shown in Play mode.</summary>
        private static void BuildCanvases()
        {
            var canvases = new GameObject("Canvases").AddComponent<Canvases>();
            var gameplay = new GameObject("GameplayCanvas").AddComponent<Canvas>();
            gameplay.transform.SetParent(canvases.transform);
            Host.Set(canvases, "_gameplayCanvas", gameplay);
        }

        #endregion
    }
}
