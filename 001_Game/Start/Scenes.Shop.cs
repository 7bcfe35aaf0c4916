/*
 * Registers the shop's assets in a settings object and then builds the shop, bar and ad objects of
 * a map scene. RegisterShopAssets makes the gem pack and weekly subscription purchases, the VIP
 * and potion buffs, the shop chest data and the interstitial timings, and writes them into the
 * settings' purchase and ads sections. The potion goes into the static Potions list. BuildShop
 * reads these back: the shop mode takes the first two purchase assets by index, the bar panel
 * receives the Potions list, and the ads part builds the fake ad windows, the ad chests and the
 * buff offer. Registration must therefore come before building, and the purchase list must hold
 * just these two products in this order.
 */
using System.Collections.Generic;
using Game.Scripts.Buffs;
using Game.Scripts.UI;
using Game.Scripts.UI.Shop;
using GeneralPackage.Items.Scripts;
using GeneralPackage.Scripts.Ads.UI;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.Purchases;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.Rewards;
using GeneralPackage.Scripts.UI;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace Start
{
    /// <summary>
    /// The shop and its purchases, the bar's potions and the ads: their assets and their objects in a map scene.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>The store id of the gem pack and of the subscription, the same on both stores.</summary>
        public const string GemPackStoreId = "com.game.arena.gems100";
        /// <summary>
        /// Used as both store ids of the subscription and as its catalog key.
        /// </summary>
        public const string SubscriptionStoreId = "com.game.arena.vip.week";

        /// <summary>The gems the gem pack gives, the coins the shop chest gives and its cooldown in seconds.</summary>
        public const int GemPackGems = 100;
        /// <summary>
        /// Coins that one shop chest opening gives; the chest also gets a penalty cooldown of 60 s.
        /// </summary>
        public const int ShopChestCoins = 50;
        public const int ShopChestCooldown = 60;

        /// <summary>The bar's potion and the coins it costs.</summary>
        public const string PotionId = "potion_damage";
        /// <summary>
        /// The same coin instance serves as the potion's cost and its start cost.
        /// </summary>
        public const int PotionCost = 50;

        /// <summary>Seconds idle before an interstitial is called (also the gap between calls), and of play before the
        /// session's own call.</summary>
        public const int InterstitialIdleTime = 20;
        /// <summary>
        /// Written into the ads setting for the time after the last rewarded video, as a long.
        /// </summary>
        public const int InterstitialSessionTime = 60;

        /// <summary>Seconds the ad buff offer stays up, and of its cooldown before the next one.</summary>
        public const float BuffOfferTime = 30;
        /// <summary>
        /// Given to the buff offer controller as its cooldown.
        /// </summary>
        public const float BuffOfferCooldown = 60;

        /// <summary>
        /// Filled during registration and given as it is to the bar panel. Nothing clears it, so
        /// registering twice would list the potion twice.
        /// </summary>
        private static readonly List<PlayerBuffAsset> Potions = new List<PlayerBuffAsset>();

        static partial void RegisterShopAssets(GeneralSettings settings)
        {
            // The coin and gem assets come from the settings, so they must already be set there.
            var coin = settings.CoinAsset;
            var gem = settings.GemAsset;
            // One gem pack at 0.99 USD, a consumable that rewards GemPackGems gems.
            var gemPack = ShopPurchase("gems_100", GemPackStoreId, ProductType.Consumable, 0.99f, ShopReward(gem, GemPackGems));
            // The VIP buff adds 10 percent damage and max hp and has no coin cost; the
            // subscription gives it as its reward.
            var vipBuff = ShopBuff("vip", 10, null);
            var subscription = ShopPurchase("vip_week", SubscriptionStoreId, ProductType.Subscription, 4.99f,
                Host.Set(new GiveBuffRewardData(), "_buffAsset", vipBuff));
            // Appended in this order, so a list that starts empty ends with the gem pack at index
            // 0 and the subscription at 1, which BuildShopMode relies on.
            settings.PurchaseSettings.PurchaseAssets.AddRange(new[] { gemPack, subscription });
            // The subscription asset points back at the same weekly purchase.
            Host.Set(settings.PurchaseSettings, "SubscriptionAsset",
                Host.Set(ScriptableObject.CreateInstance<SubscriptionAsset>(), "WeekPurchaseAsset", subscription));

            var ads = settings.AdsSettings;
            // Shop chest: a 60 s cooldown, a 60 s penalty cooldown and 50 coins, under the
            // placement "shop_chest".
            Host.Set(ads, "ShopChestData", new ShopChestData
            {
                Cooldown = ShopChestCooldown, PenaltyCooldown = 60, RewardData = ShopReward(coin, ShopChestCoins), PlacementName = "shop_chest"
            });
            // The L suffix and the float and long casts give each setting a value of its own
            // numeric type; the constants are ints.
            Host.Set(ads, "StartCooldownInterstitialAdsFirstTime", 30L);
            Host.Set(ads, "StartCooldownInterstitialAds", 30L);
            Host.Set(ads, "DelayInterstitialAdsAfterCall", 3f);
            // 20 s of idleness before an interstitial is called.
            Host.Set(ads, "TimeIdleToCallInterstitial", (float)InterstitialIdleTime);
            Host.Set(ads, "TimeAfterLastRVToShowInterstitial", (long)InterstitialSessionTime);

            // The damage potion: 25 percent more damage and max hp for 60 s, at a cost of 50
            // coins.
            Potions.Add(ShopBuff(PotionId, 25, new ItemInstance { ItemAsset = coin, Count = PotionCost }));
        }

        /// <summary>A purchase asset, its product in the store's catalog at its dollar price.</summary>
        private static PurchaseAsset ShopPurchase(string inGameId, string storeId, ProductType type, float usd, RewardData reward)
        {
            // The asset takes its name from the in-game id; the store ids and the price are set on
            // it, and the price is also recorded in the catalog.
            var asset = ScriptableObject.CreateInstance<PurchaseAsset>();
            asset.name = inGameId;
            asset.InGameId = inGameId;
            asset.ProductType = type;
            asset.Usd = usd;
            asset.RewardDatas = new List<RewardData> { reward };
            // Both store fields get the same id, so one string names the product on either store.
            Host.Set(asset, "AppleStoreId", storeId);
            Host.Set(asset, "GooglePlayId", storeId);
            // The float price is converted to decimal for the catalog. C# keeps at most seven
            // significant digits in this conversion, so 0.99f becomes 0.99 and 4.99f becomes 4.99.
            // Registering the same store id again overwrites its price.
            UnityPurchasing.Catalog[storeId] = (decimal)usd;
            return asset;
        }

        /// <summary>
        /// A reward of a single item stack; count is a double, so the int constants widen to it
        /// implicitly.
        /// </summary>
        private static GiveItemsRewardData ShopReward(ItemAsset item, double count) =>
            Host.Set(new GiveItemsRewardData(), "_giveItems", new List<ItemInstance> { new ItemInstance { ItemAsset = item, Count = count } });

        /// <summary>A player buff adding the given percent of damage and of max health for a minute.</summary>
        private static PlayerBuffAsset ShopBuff(string id, float percent, ItemInstance cost)
        {
            // The id, name and display name are all the given id, and the icons are empty sprites.
            var buff = ScriptableObject.CreateInstance<PlayerBuffAsset>();
            buff.name = id;
            buff.Id = id;
            buff.DisplayName = id;
            // Every buff made here lasts 60 s.
            buff.Duration = 60;
            // Cost and start cost share one instance; for the VIP buff both are null.
            buff.Cost = cost;
            buff.StartCost = cost;
            buff.Icon = new Sprite();
            buff.BuffIcon = new Sprite();
            // One percent drives both bonuses: 25 gives the potion +25 percent damage and +25
            // percent max hp.
            buff.AddDamagePercent = percent;
            buff.AddMaxHpPercent = percent;
            return buff;
        }

        static partial void BuildShop(MapScene map)
        {
            // Both keys, "Shop" and "Bar", must exist in map.Modes.
            BuildShopMode(map.Modes["Shop"]);
            BuildBar(map.Modes["Bar"]);
            BuildAds(map);
        }

        /// <summary>The shop: its gem counter, a button per product with its title and price, the chest and the close
        /// button.</summary>
        private static void BuildShopMode(Transform root)
        {
            // This part reads GeneralSettings.Instance rather than a passed settings object, so
            // registration must have written to that same instance.
            ShopCounter("ShopCoins", GeneralSettings.Instance.CoinAsset, root);
            ShopCounter("ShopGems", GeneralSettings.Instance.GemAsset, root);

            var shop = Child<ShopUI>("ShopUI", root);
            Host.Set(shop, "_closeButton", Button("CloseButton", shop.transform));
            Host.Set(shop, "_scroll", Child<ScrollRect>("Scroll", shop.transform));
            var products = GeneralSettings.Instance.PurchaseSettings.PurchaseAssets;
            // Index 0 is the gem pack and 1 is the subscription, as RegisterShopAssets appended
            // them; any entries added before them would shift both.
            ShopItem("GemPack", "100 Gems", products[0], shop.transform);
            ShopItem("Subscription", "VIP week", products[1], shop.transform);

            var chest = Child<ShopChest>("ShopChest", shop.transform);
            var ready = ShopObject("ChestReady", chest.transform);
            // The ready panel shows only "Free"; the not-ready panel holds the timer.
            Text("ChestFree", ready).text = "Free";
            var notReady = ShopObject("ChestNotReady", chest.transform);
            // Starts hidden, so the chest opens in the ready state.
            notReady.gameObject.SetActive(false);
            Host.Set(chest, "_panelReady", ready.gameObject);
            Host.Set(chest, "_panelNotReady", notReady.gameObject);
            Host.Set(chest, "_timer", Text("ChestTimer", notReady));
            // An empty list, so nothing is hidden after an ad is watched.
            Host.Set(chest, "_hiddenObjectsAfterViewingAds", new List<GameObject>());
            Host.Set(chest, "_openBtn", Button("OpenChestButton", chest.transform));
            var rewards = Child<ShopRewardItemsUI>("ChestRewards", chest.transform);
            var cell = Child<RewardItemCell>("ChestReward", rewards.transform);
            Host.Set(cell, "_iconItem", Child<Image>("ChestRewardIcon", cell.transform));
            Host.Set(cell, "_numberItem", Text("ChestRewardCount", cell.transform));
            // A single reward cell, matching the single coin stack in the chest data.
            Host.Set(rewards, "_rewardItemCells", new List<RewardItemCell> { cell });
            Host.Set(chest, "_shopRewardItemsUI", rewards);
            var tip = Child<ToolTip>("AdsNotReadyTip", chest.transform);
            Host.Set(tip, "_view", tip.gameObject.AddComponent<CanvasGroup>());
            Host.Set(tip, "_text", Text("AdsNotReadyText", tip.transform));
            // The ads-not-ready tooltip lasts 1 s, starts hidden and is anchored at the chest's
            // own transform, with the text "No video yet".
            Host.Set(tip, "_lifeTime", 1f);
            tip.gameObject.SetActive(false);
            Host.Set(chest, "_toolTipAdsNotReady", tip);
            Host.Set(chest, "_adsNotReadyText", "No video yet");
            Host.Set(chest, "_startAdsNotReadyPoint", chest.transform);
            Host.Set(shop, "_shopChest", chest);
        }

        /// <summary>A counter of the player's items of one kind.</summary>
        private static void ShopCounter(string name, ItemAsset item, Transform parent)
        {
            // The object name gets "Counter" appended: "ShopCoins" yields "ShopCoinsCounter" with
            // a text child named "ShopCoins".
            var counter = Child<InventoryPanelUI>($"{name}Counter", parent);
            Host.Set(counter, "_itemAsset", item);
            Host.Set(counter, "_text", Text(name, counter.transform));
        }

        /// <summary>A product's button, named after it, with its title and the price the store tells.</summary>
        private static void ShopItem(string name, string title, PurchaseAsset product, Transform parent)
        {
            var button = Button(name, parent);
            var item = button.gameObject.AddComponent<ShopItemUI>();
            // The title is fixed here, while the price text is created empty.
            Host.Set(item, "Product", product);
            var titleText = Text($"{name}Title", button.transform);
            titleText.text = title;
            Host.Set(item, "_titleText", titleText);
            Host.Set(item, "_priceText", Text($"{name}Price", button.transform));
            // No description lines.
            Host.Set(item, "_descriptionTexts", new List<TextMeshProUGUI>());
            // All four colours are white, so the locked and gold states look the same as the
            // default.
            Host.Set(item, "DefaultColor", Color.white);
            Host.Set(item, "GoldDefaultColor", Color.white);
            Host.Set(item, "LockColor", Color.white);
            Host.Set(item, "GoldLockColor", Color.white);
        }

        /// <summary>The bar: the coins and a row per potion, built from the row prefab when the bar opens.</summary>
        private static void BuildBar(Transform root)
        {
            ShopCounter("BarCoins", GeneralSettings.Instance.CoinAsset, root);

            // The bar panel gets a CanvasGroup; the potion panel under it gets a plain parent for
            // rows and the shared Potions list.
            var bar = Child<BarPanel>("BarPanel", root);
            Host.Set(bar, "_view", bar.gameObject.AddComponent<CanvasGroup>());
            var panel = Child<BuyPotionPanel>("BuyPotionPanel", bar.transform);
            Host.Set(bar, "_buyPotionPanel", panel);
            Host.Set(panel, "_parent", ShopObject("Potions", panel.transform));
            Host.Set(panel, "_buffAssets", Potions);

            // The row is built as a prefab and given to the panel as _prefab, not placed under the
            // row parent.
            var row = Prefab<BuyPotionItemUI>("PotionRow");
            Host.Set(row, "_view", row.gameObject.AddComponent<CanvasGroup>());
            Host.Set(row, "_title", Text("PotionTitle", row.transform));
            var cost = Child<PanelWithIconUI>("PotionCost", row.transform);
            Host.Set(cost, "_text", Text("PotionPrice", cost.transform));
            Host.Set(cost, "_icon", Child<Image>("PotionCostIcon", cost.transform));
            Host.Set(row, "_cost", cost);
            // Text shown for the ad route of a row.
            var forAd = Text("PotionForAd", row.transform);
            forAd.text = "Free for a video";
            Host.Set(row, "_adsView", forAd.gameObject);
            Host.Set(row, "_enoughResourceColor", Color.white);
            // Price tint: white when the player has enough, red otherwise.
            Host.Set(row, "_notEnoughResourceColor", Color.red);
            Host.Set(row, "_button", Button("BuyPotionButton", row.transform));
            Host.Set(row, "_icon", Child<Image>("PotionIcon", row.transform));
            // A lock object on each row.
            Host.Set(row, "_lockGO", ShopObject("PotionLock", row.transform).gameObject);
            Host.Set(panel, "_prefab", row);
        }

        /// <summary>The ads' objects: the factory with its windows and ad button prefab, the interstitial triggers, the ad
        /// chests and the buff offer.</summary>
        private static void BuildAds(MapScene map)
        {
            // The ad windows are parented under a separate root canvas.
            var windows = Root<Canvas>("AdsCanvas");
            var factory = Child<UIFactory>("UIFactory", map.Controllers);
            Host.Set(factory, "_holderWindows", windows.transform);
            // Window prefabs for the fake rewarded video (ok and cancel buttons) and the fake
            // interstitial (close button only).
            var rewarded = Prefab<FakeRewardedVideoUI>("FakeRewardedVideo");
            Host.Set(rewarded, "_okButton", Button("AdOkButton", rewarded.transform));
            Host.Set(rewarded, "_cancelButton", Button("AdCancelButton", rewarded.transform));
            Host.Set(factory, "_fakeRewardedVideoWindowPrefab", rewarded);
            var interstitial = Prefab<FakeInterstitialUI>("FakeInterstitial");
            Host.Set(interstitial, "_closeButton", Button("AdCloseButton", interstitial.transform));
            Host.Set(factory, "_fakeInterstitialWindowPrefab", interstitial);
            // The factory stores the ad button's GameObject, not the RVButton component.
            Host.Set(factory, "_RVButtonPrefab", AdButton(Prefab<RVButton>("AdsButton")).gameObject);

            Child<AdsInterstitialTriggers>("AdsInterstitialTriggers", map.Controllers);

            var chests = Child<AdsChestController>("AdsChestController", map.Controllers);
            // Each pair is a chest prefab name and its ad placement.
            foreach (var (kind, place) in new[] { ("GemChest", "gem_chest"), ("PassiveIncomeChest", "passive_income_chest") })
            {
                var chest = Prefab<AdsChest>(kind);
                // The chest's ad button sits under this dummy, and the chest's scale-up is set to
                // hide the dummy.
                var dummy = ShopObject($"{kind}ButtonPlace", chest.transform);
                var scaleUp = AdScaleUp(chest.gameObject);
                Host.Set(scaleUp, "_isHide", true);
                Host.Set(scaleUp, "_hideObjects", new List<GameObject> { dummy.gameObject });
                Host.Set(chest, "_scaleUpObject", scaleUp);
                AdButton(Child<RVButton>($"{kind}Button", dummy));
                Host.Set(chest, "_adsButtonDummy", dummy);
                Host.Set(chest, "_uiAdsSource", "ui");
                // Only the first letter is lowered to build the field names: "GemChest" gives
                // "_gemChestPrefab", "_gemChestDummy" and so on, and "PassiveIncomeChest" gives
                // "_passiveIncomeChestPrefab". The controller's field names must match this
                // pattern.
                var name = char.ToLowerInvariant(kind[0]) + kind.Substring(1);
                Host.Set(chests, $"_{name}Prefab", chest);
                // The chest's place in the scene is a separate object under the gameplay root.
                Host.Set(chests, $"_{name}Dummy", ShopObject($"{kind}Place", map.Gameplay));
                Host.Set(chests, $"_{name}Icon", new Sprite());
                Host.Set(chests, $"_{name}Placement", place);
                // One reward entry with a multiplier of 2.
                Host.Set(chests, $"_{name}RewardDatas", new List<AdsChestRewardData> { new AdsChestRewardData { multiplierReward = 2 } });
            }
            // Lifetimes and cooldowns are set under their own names outside the loop: 30 s and 60
            // s for both chests.
            Host.Set(chests, "_lifeTimeGemChest", 30f);
            Host.Set(chests, "_cooldawnGemChest", 60f);
            Host.Set(chests, "_lifeTimePassiveIncomeChest", 30f);
            Host.Set(chests, "_cooldawnPassiveIncomeChest", 60f);

            // The buff offer sits under the gameplay root with its own ad button, a 30 s lifetime
            // and a 60 s cooldown, and uses the source "buff_offer".
            var offer = Child<AdsBuffButtonController>("AdsBuffButtonController", map.Gameplay);
            AdButton(Child<RVButton>("AdsBuffButton", offer.transform));
            Host.Set(offer, "_lifeTimeButton", BuffOfferTime);
            Host.Set(offer, "_cooldown", BuffOfferCooldown);
            Host.Set(offer, "_source", "buff_offer");
        }

        /// <summary>An ad button: its own button, text, icon, the place for an extra view and its scale-up.</summary>
        private static RVButton AdButton(RVButton button)
        {
            // The Button is added to the RVButton's own object; the child names are built from the
            // button's name, so "AdsBuffButton" gets "AdsBuffButtonText".
            Host.Set(button, "_startRVButton", button.gameObject.AddComponent<Button>());
            Host.Set(button, "_additionalText", Text($"{button.name}Text", button.transform));
            Host.Set(button, "_icon", Child<Image>($"{button.name}Icon", button.transform));
            Host.Set(button, "_additiveViewDummy", ShopObject($"{button.name}View", button.transform));
            // Every ad button also gets the shared scale-up setup.
            Host.Set(button, "_scaleUpObject", AdScaleUp(button.gameObject));
            return button;
        }

        /// <summary>A plain object under the parent.</summary>
        private static Transform ShopObject(string name, Transform parent)
        {
            // A new GameObject starts at the world origin and SetParent keeps world position by
            // default, so the node stays at the origin.
            var node = new GameObject(name).transform;
            node.SetParent(parent);
            return node;
        }

        private static ScaleUpObject AdScaleUp(GameObject target)
        {
            // Scales from zero to full size in 0.2 s, hides nothing and uses a default effect.
            var scaleUp = target.AddComponent<ScaleUpObject>();
            Host.Set(scaleUp, "_timeScaleUp", 0.2f);
            Host.Set(scaleUp, "_fromScaleUp", Vector3.zero);
            Host.Set(scaleUp, "_toScaleUp", Vector3.one);
            Host.Set(scaleUp, "_hideObjects", new List<GameObject>());
            Host.Set(scaleUp, "_scaleUpEffectData", new GeneralPackage.Buildings.Main.Scripts.CustomEffectData());
            return scaleUp;
        }
    }
}
