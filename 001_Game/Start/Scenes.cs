using System;
using System.Collections.Generic;
using System.Linq;
using Conditions;
using Game.Scripts.Buffs;
using Game.Scripts.Buildings;
using Game.Scripts.Managers;
using Game.Scripts.UI;
using Game.Scripts.UI.Shop;
using GeneralPackage.Scripts.Ads;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.Purchases;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.UI;
using MapManagerPackage.Scripts;
using MapManagerPackage.Scripts.Conditions;
using MapManagerPackage.Scripts.Loading;
using MapManagerPackage.Scripts.Test;
using MapManagerPackage.Scripts.UI;
using SaveManagerPackage.Scripts.Test;
using TestPlayerMovementPackage.Scripts.Player;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    /// <summary>
    /// The game's scenes, built in code as a scene file would build them: objects, the game's components and their
    /// serialized values; and the assets the game loads from Resources. Missing art is left blank.
    /// </summary>
    public static partial class Scenes
    {
        public const string Loading = "Loading";
        public const string Arena = "Arena";
        public const string Arena2 = "Arena2";

        /// <summary>The maps in the order they are played, each with its win conditions.</summary>
        public static readonly string[] Maps = { Arena, Arena2 };

        /// <summary>The coins a new player starts with.</summary>
        public const int StartCoins = 100;

        /// <summary>The player's deaths in a match that lose a map.</summary>
        public const int DeathsToLose = 2;

        /// <summary>The roots of the modes that own a scene, named after their GameMode, kept loaded and inactive.</summary>
        public static readonly string[] ModeScenes = { "Bar", "Shop", "Scoreboard" };

        /// <summary>Starts the player on the first scene.</summary>
        public static void Boot()
        {
            RegisterAssets();
            Host.Scenes = new List<string> { Loading }.Concat(Maps).ToList();
            Host.Boot(typeof(LoadingManager).Assembly, Build, Loading);
            // The player shows its first frame before the user can touch the screen.
            Host.Step();
        }

        public static void Build(string scene)
        {
            if (scene == Loading)
                BuildLoading();
            else if (Maps.Contains(scene))
                BuildMap();
            else
                throw new ArgumentException($"No scene '{scene}' in the build", nameof(scene));
        }

        #region Assets

        /// <summary>Puts the assets the game loads by path into Resources, as the Resources folders would hold them; once,
        /// as assets outlive a start of the player.</summary>
        private static void RegisterAssets()
        {
            if (Resources.Assets.ContainsKey(nameof(GeneralSettings)))
                return;

            var coin = RegisterItem(InventoryManager.CoinId);
            var gem = RegisterItem(InventoryManager.GemId);
            // The buff library first, so each part can add its buffs to it.
            Resources.Assets[nameof(BuffLibrary)] = Host.Set(ScriptableObject.CreateInstance<BuffLibrary>(), "List", new List<BuffAsset>());
            RegisterGeneralSettings(coin, gem);
            Resources.Assets["StatisticController"] = Prefab<StatisticController>("StatisticController").gameObject;
            Resources.Assets["PurchaseController"] = Prefab<PurchaseController>("PurchaseController").gameObject;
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
            Host.Set(settings, "StartItems", new List<ItemInstance> { new ItemInstance { ItemAsset = coin, Count = StartCoins } });
            Host.Set(settings, "NameColorDatas", new List<NameColorData>());
            Host.Set(settings, "ScoreboardMoneyFactors", new List<SideAndFactorData>());
            Host.Set(settings, "CoinAsset", coin);
            Host.Set(settings, "GemAsset", gem);
            Host.Set(settings, "DefaultPlayerName", "Player");
            Host.Set(settings, "PrivacyPolicyUrl", "https://localhost/privacy");
            Host.Set(settings, "Maps", new List<MapAsset>
            {
                Map(Arena, new ReachedCoinCountConditionData(), 2 * StartCoins),
                Map(Arena2, new ReachedCoinCountConditionData(), 10 * StartCoins),
            });
            Resources.Assets[nameof(GeneralSettings)] = settings;
            RegisterPlayerAssets(settings);
            RegisterUnitAssets(settings);
            RegisterBuildingAssets(settings);
            RegisterArenaEventAssets(settings);
            RegisterMatchAssets(settings);
            RegisterShopAssets(settings);
        }

        /// <summary>A map won once the player holds the given coins, lost once the player has died DeathsToLose times in
        /// the match.</summary>
        private static MapAsset Map(string scene, ReachedCoinCountConditionData win, int coins)
        {
            var map = ScriptableObject.CreateInstance<MapAsset>();
            map.name = scene;
            map.SceneName = scene;
            map.WinConditions = new List<ConditionData> { Host.Set(win, "_count", (double)coins) };
            map.LoseConditions = new List<ConditionData> { Host.Set(new ReachedDeathCountConditionData(), "_count", DeathsToLose) };
            return map;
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

        /// <summary>Loading: the loading manager (the ads live under it, so they outlive the scene), the loading script
        /// and its consent window.</summary>
        private static void BuildLoading()
        {
            new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            var manager = new GameObject("LoadingManager").AddComponent<LoadingManager>();
            Child<AdsController>("AdsController", manager.transform);

            var canvas = Root<Canvas>("LoadingCanvas");
            var gdpr = Child<GDPRWindowUI>("GDPRWindow", canvas.transform);
            Host.Set(gdpr, "okButton", Button("OkButton", gdpr.transform));
            Host.Set(gdpr, "privacyPolicyButton", Button("PrivacyPolicyButton", gdpr.transform));
            Host.Set(gdpr, "termsOfUseButton", Button("TermsOfUseButton", gdpr.transform));
            Host.Set(gdpr, "urlTermsOfUse", "https://localhost/terms");
            gdpr.gameObject.SetActive(false);
            Host.Set(Root<LoadingScript>("LoadingScript"), "GdprWindowUi", gdpr);
        }

        /// <summary>A map: the initializer, the camera, the controllers, the canvases with the map's UI, the modes'
        /// roots and the level, whose objects wake once the controllers are ready.</summary>
        private static void BuildMap()
        {
            Root<DummyGameStateInitializer>("DummyGameStateInitializer");
            Root<DummyMapManagerInitializer>("DummyMapManagerInitializer");
            var level = new GameObject("Level");
            level.SetActive(false);
            Host.Set(Root<GameSceneInitializer>("GameSceneInitializer"), "_level", level);
            BuildCamera();

            var controllers = new GameObject("Controllers").transform;
            var match = Child<StartMatchController>("StartMatchController", controllers);
            Host.Set(match, "_loadingScreenGO", Prefab<Canvas>("LoadingScreen").gameObject);
            Host.Set(match, "_loadingTime", 1f);
            Host.Set(match, "_showEnemyDelay", 0.5f);
            Host.Set(Child<StartBaseInfoController>("StartBaseInfoController", controllers), "_enemySideDatas", new List<EnemySideData>());

            var gameplay = BuildCanvases();
            BuildGameplayButtons(gameplay.transform);
            BuildSettings(gameplay.transform);
            BuildMapUI(gameplay.transform);
            BuildFinish();
            BuildPopups(level.transform);
            var map = new MapScene { Level = level.transform, Controllers = controllers, Gameplay = gameplay.transform };
            foreach (var mode in ModeScenes)
                map.Modes[mode] = BuildModeRoot(mode);

            BuildPlayer(map);
            BuildUnits(map);
            BuildBuildings(map);
            BuildArenaEvents(map);
            BuildMatch(map);
            BuildShop(map);
            BuildTutorial(map);
        }

        /// <summary>The places of a map scene where each part of the game puts its objects.</summary>
        private class MapScene
        {
            /// <summary>The level's root: inactive until the controllers are ready.</summary>
            public Transform Level;
            public Transform Controllers;
            /// <summary>The gameplay canvas, shown in Play mode.</summary>
            public Transform Gameplay;
            /// <summary>The modes' roots by name, each a canvas.</summary>
            public readonly Dictionary<string, Transform> Modes = new Dictionary<string, Transform>();
        }

        // What each part of the game adds, in its own file: its assets and its objects in a map scene.
        static partial void RegisterPlayerAssets(GeneralSettings settings);
        static partial void RegisterUnitAssets(GeneralSettings settings);
        static partial void RegisterBuildingAssets(GeneralSettings settings);
        static partial void RegisterArenaEventAssets(GeneralSettings settings);
        static partial void RegisterMatchAssets(GeneralSettings settings);
        static partial void RegisterShopAssets(GeneralSettings settings);
        static partial void BuildPlayer(MapScene map);
        static partial void BuildUnits(MapScene map);
        static partial void BuildBuildings(MapScene map);
        static partial void BuildArenaEvents(MapScene map);
        static partial void BuildMatch(MapScene map);
        static partial void BuildShop(MapScene map);
        static partial void BuildTutorial(MapScene map);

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
        private static Canvas BuildCanvases()
        {
            var canvases = new GameObject("Canvases").AddComponent<Canvases>();
            var gameplay = Child<Canvas>("GameplayCanvas", canvases.transform);
            Host.Set(canvases, "_gameplayCanvas", gameplay);
            return gameplay;
        }

        /// <summary>The coin counter and the buttons that open the modes, and the test button that finishes the map.</summary>
        private static void BuildGameplayButtons(Transform canvas)
        {
            var coins = Child<InventoryPanelUI>("CoinCounter", canvas);
            Host.Set(coins, "_itemAsset", Resources.Load<ItemAsset>($"Items/{InventoryManager.CoinId}"));
            Host.Set(coins, "_text", Text("Coins", coins.transform));

            foreach (var (name, mode) in new[] { ("BarButton", GameMode.Bar), ("ScoreboardButton", GameMode.Scoreboard) })
            {
                var button = Button(name, canvas);
                Host.Set(button.gameObject.AddComponent<StartModeButton>(), "_button", button);
                Host.Set(button.GetComponent<StartModeButton>(), "_startGameMode", mode);
            }

            var shop = Button("ShopButton", canvas);
            Host.Set(shop.gameObject.AddComponent<ShopButtonUI>(), "_button", shop);

            var finish = Button("FinishButton", canvas);
            Host.Set(finish.gameObject.AddComponent<TestTryFinishMapButton>(), "_button", finish);
        }

        /// <summary>The settings panel over the gameplay canvas, opened by the settings button.</summary>
        private static void BuildSettings(Transform canvas)
        {
            var settings = Child<SettingsUI>("Settings", canvas);
            var view = Child<CanvasGroup>("SettingsView", settings.transform);
            Host.Set(settings, "_view", view);
            Host.Set(settings, "_closeButton", Button("CloseButton", view.transform));
            Host.Set(settings, "_privacyPolicyButton", Button("PrivacyPolicyButton", view.transform));
            Host.Set(settings, "_restorePurchasesButton", Button("RestorePurchasesButton", view.transform));
            var nickname = Child<TMP_InputField>("NicknameInput", view.transform);
            Host.Set(nickname.gameObject.AddComponent<NicknameUI>(), "_inputField", nickname);
            view.gameObject.SetActive(false);

            Button("SettingsButton", canvas).onClick.AddPersistentListener(settings.Show);
        }

        /// <summary>The map's own UI: reload with its are-you-sure window, next map on a win, retry on a loss, and the
        /// countdown before an interstitial.</summary>
        private static void BuildMapUI(Transform canvas)
        {
            var window = Child<ReloadAreSureWindowUI>("ReloadAreSureWindow", canvas);
            Host.Set(window, "_yesButton", Button("YesButton", window.transform));
            Host.Set(window, "_noButton", Button("NoButton", window.transform));

            var reload = Button("ReloadMapButton", canvas);
            Host.Set(reload.gameObject.AddComponent<ReloadMapButtonUI>(), "_button", reload);
            Host.Set(reload.GetComponent<ReloadMapButtonUI>(), "_windowUI", window);

            var next = Button("NextMapButton", canvas);
            Host.Set(next.gameObject.AddComponent<WinMapUI>(), "_button", next);
            var retry = Button("RetryButton", canvas);
            Host.Set(retry.gameObject.AddComponent<LoseMapUI>(), "_button", retry);

            var timer = Child<InterstitialAdsTimerUI>("InterstitialTimer", canvas);
            Host.Set(timer, "_text", timer.gameObject.AddComponent<TextMeshProUGUI>());
        }

        /// <summary>The finish screen, on its own canvas since the gameplay canvas is off in Finish mode.</summary>
        private static void BuildFinish()
        {
            var finish = Root<FinishMatchUI>("FinishCanvas");
            finish.gameObject.AddComponent<Canvas>();
            var screen = Child<CanvasGroup>("FinishScreen", finish.transform);
            Host.Set(finish, "_screen", screen);
            Host.Set(finish, "_killsText", Text("KillsText", screen.transform));
            Host.Set(finish, "_nextMatchButton", Button("NextMatchButton", screen.transform));
            screen.gameObject.SetActive(false);
        }

        /// <summary>The unlock popup that confirms a mode started from the world, and the bar's trigger in the level.</summary>
        private static void BuildPopups(Transform level)
        {
            var popups = Root<SceneCanvasManager>("PopupCanvas");
            popups.gameObject.AddComponent<Canvas>();
            var popup = new GameObject("UnlockPopup");
            popup.transform.SetParent(popups.transform);
            Host.Set(popups, "_unlockPopup", popup);
            Host.Set(popups, "_confirmButton", Button("ConfirmButton", popup.transform));
            Host.Set(popups, "_cancelButton", Button("CancelButton", popup.transform));
            popup.SetActive(false);

            var trigger = Child<StartModeTrigger>("BarTrigger", level);
            trigger.transform.position = new Vector3(-6, 0, 6);
            trigger.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            Host.Set(trigger, "_startGameMode", GameMode.Bar);
            Host.Set(trigger, "_checker", trigger.gameObject.AddComponent<PlayerChecker>());
        }

        /// <summary>A mode's root, named after its GameMode, with its canvas and the button back to play.</summary>
        private static Transform BuildModeRoot(string mode)
        {
            var root = Root<Canvas>(mode);
            var play = Button("PlayButton", root.transform);
            Host.Set(play.gameObject.AddComponent<StartPlayModeButton>(), "_button", play);
            root.gameObject.SetActive(false);
            return root.transform;
        }

        #endregion

        #region Objects

        internal static T Root<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

        internal static T Child<T>(string name, Transform parent) where T : Component
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent);
            return child.AddComponent<T>();
        }

        /// <summary>A prefab: an inactive template the game instantiates.</summary>
        internal static T Prefab<T>(string name) where T : Component => Host.Prefab(name).AddComponent<T>();

        internal static Button Button(string name, Transform parent) => Child<Button>(name, parent);

        internal static TextMeshProUGUI Text(string name, Transform parent) => Child<TextMeshProUGUI>(name, parent);

        #endregion
    }
}
