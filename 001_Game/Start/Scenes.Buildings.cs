using System.Collections.Generic;
using Game.Scripts.Clone.AI;
using GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Ads;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.UI;
using MapManagerPackage.Scripts.Conditions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    /// <summary>
    /// The buildings: each on its place east of the player's start, one of each kind, with its asset and views; the
    /// controllers they report to.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>Where the first building's place is: three metres apart, a row per kind.</summary>
        public static readonly Vector3 Site1Position = new Vector3(9, 0, 0);
        public const int Site1Cost = 50;
        public const int Site1Income = 2;
        /// <summary>Coins a place takes per second while the player stands on it.</summary>
        public const float PlaceSpendPerSecond = 50;

        private static ItemAsset _coin;

        static partial void RegisterBuildingAssets(GeneralSettings settings)
        {
            _coin = settings.CoinAsset;
        }

        static partial void BuildBuildings(MapScene map)
        {
            BuildBuildingControllers(map);
            Building<EmptyBuilding, EmptyBuildingAsset>(map, "Site1", Site1Position, Site1Cost, asset =>
                asset.IncomePerSecondInstance = Coins(Site1Income));
        }

        /// <summary>The passive income the buildings add to, and the ad offered on a place that is mostly paid.</summary>
        private static void BuildBuildingControllers(MapScene map)
        {
            var income = Child<PassiveIncomeController>("PassiveIncomeController", map.Controllers);
            Host.Set(income, "_passiveIncomeDatas", new List<PassiveIncomeData>
            {
                new PassiveIncomeData { ItemAsset = _coin, HideObjects = new List<GameObject>(), MaxTime = 60, TimeToCollect = 1 },
            });

            // The ad button's factory (its prefab a bare button here).
            Host.Set(Child<UIFactory>("UIFactory", map.Controllers), "_RVButtonPrefab", Prefab<RVButton>("AdsButton").gameObject);

            var ads = Child<AdsBuildingPlaceController>("AdsBuildingPlaceController", map.Controllers);
            Host.Set(ads, "_minLeftToBuildPercent", 0.1f);
            Host.Set(ads, "_maxLeftToBuildPercent", 0.9f);
            Host.Set(ads, "_dummyAdsButton", Point("PlaceAdsButtonPoint", ads.transform, Vector3.zero));
        }

        /// <summary>
        /// A building of its kind at the position, with its asset (id and display name the building's name, its cost
        /// in coins, no conditions, no income unless set), its place there and its stages: the building's model
        /// shows once it stands, and then its place hides.
        /// </summary>
        private static T Building<T, TAsset>(MapScene map, string name, Vector3 position, int cost, System.Action<TAsset> setAsset = null)
            where T : AbstractBuilding where TAsset : BuildingAsset
        {
            var asset = ScriptableObject.CreateInstance<TAsset>();
            asset.name = asset.Id = asset.DisplayName = name;
            asset.Sprite = new Sprite();
            asset.Cost = Coins(cost);
            asset.ShowPlaceConditions = new List<ConditionData>();
            asset.LockPlaceConditions = new List<ConditionData>();
            asset.HideAllConditions = new List<ConditionData>();
            asset.IncomePerSecondInstance = Coins(0);
            setAsset?.Invoke(asset);

            var building = Child<T>(name, map.Level);
            Host.Set(building, "_asset", asset);
            Host.Set(building, "_placeBuildingEffect", Child<ParticleSystem>($"{name}Effect", building.transform));
            var place = Place(name, building.transform);
            Host.Set(building, "_buildingPlace", place);

            var model = Text($"{name}Model", building.transform);
            model.text = name;
            model.gameObject.SetActive(false);
            var stages = Child<BuildingStagesView>($"{name}Stages", building.transform);
            Host.Set(stages, "_buildingParts", new List<GameObject> { model.gameObject });
            Host.Set(stages, "_endActivateViews", new List<NeedActivateView>());
            Host.Set(stages, "_hideAfterBuildViews", new List<GameObject> { place.transform.GetChild(0).gameObject });
            Host.Set(stages, "_hideExternalViews", new List<GameObject>());
            Host.Set(building, "_stagesView", stages);
            building.transform.position = position;
            return building;
        }

        /// <summary>The place the player stands on to pay: its view (hidden until its show conditions hold) with the
        /// price and the bar, and the point its ad button follows.</summary>
        private static BuildingPlace Place(string name, Transform building)
        {
            var place = Child<BuildingPlace>($"{name}Place", building);
            Zone(place.gameObject);
            var view = Child<CanvasGroup>($"{name}PlaceView", place.transform);
            var placeView = view.gameObject.AddComponent<BuildingPlaceView>();
            var bar = Child<ProgressBarUI>($"{name}Progress", view.transform);
            Host.Set(bar, "_fillImage", bar.gameObject.AddComponent<Image>());
            Host.Set(placeView, "_progressBar", bar);
            Host.Set(placeView, "_icon", Child<Image>($"{name}Icon", view.transform));
            Host.Set(placeView, "_priceText", Text($"{name}Price", view.transform));
            view.gameObject.SetActive(false);

            Host.Set(place, "_view", view);
            Host.Set(place, "_spendResourcesPerSecond", PlaceSpendPerSecond);
            Host.Set(place, "_buildingPlaceView", placeView);
            Host.Set(place, "_playerChecker", place.GetComponent<PlayerChecker>());
            Host.Set(place, "_adsButtonDummy", Point($"{name}AdsButtonPoint", place.transform, Vector3.up));
            return place;
        }

        /// <summary>A square of ground that tells when the player steps on and off it.</summary>
        private static PlayerChecker Zone(GameObject on)
        {
            var collider = on.AddComponent<BoxCollider>();
            collider.isTrigger = true;
            collider.size = new Vector3(2, 1, 2);
            return on.AddComponent<PlayerChecker>();
        }

        private static ItemInstance Coins(double count) => new ItemInstance { ItemAsset = _coin, Count = count };
    }
}
