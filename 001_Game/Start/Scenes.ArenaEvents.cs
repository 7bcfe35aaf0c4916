using System.Collections.Generic;
using Game.Scripts.ArenaEvent;
using Game.Scripts.Buildings;
using Game.Scripts.Clone;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Controllers;
using TMPro;
using UnityEngine;

namespace Start
{
    /// <summary>
    /// The arena's events: mines laid at the player's start and beside it, a death zone that moves across the middle
    /// and an illness over the whole arena once the player holds gems.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>Seconds of play between two events, and after a try that met a cannon shot.</summary>
        public const float ArenaEventCooldown = 8;
        public const float ArenaEventCannonCooldown = 20;

        /// <summary>The mines lie at the player's start and beside it; they go off when armed or when the player steps
        /// on them.</summary>
        public static readonly Vector3[] MinePoints = { Vector3.zero, new Vector3(3, 0, -3) };
        public const float MineDamage = 40;
        public const float MineRadius = 1.5f;
        public const float MineActivateTime = 2;
        public const float MinesDuration = 5;

        /// <summary>The death zone moves between its points across the middle, hitting what is near each interval.</summary>
        public static readonly Vector3[] DeathZonePoints = { new Vector3(-4, 0, 6), new Vector3(4, 0, 6) };
        public const float DeathZoneDamage = 15;
        public const int DeathZoneGems = 10;
        public const float IllnessDamage = 2;
        public const int IllnessGems = 1000;
        public const float ZoneEventsDuration = 10;

        private static Mine _minePrefab;
        private static DeathZone _deathZonePrefab;
        private static IllnessZone _illnessZonePrefab;

        static partial void RegisterArenaEventAssets(GeneralSettings settings)
        {
            _minePrefab = Prefab<Mine>("Mine");
            _minePrefab.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            Host.Set(_minePrefab, "_activeCircle", Point("MineActiveCircle", _minePrefab.transform, Vector3.zero).gameObject);
            Host.Set(_minePrefab, "_deactivatedCircle", Point("MineCircle", _minePrefab.transform, Vector3.zero).gameObject);
            Host.Set(_minePrefab, "_damageEffectData", new CustomEffectData { Effect = _effect });
            Label("MineLabel", "Mine", _minePrefab.transform);

            _deathZonePrefab = Prefab<DeathZone>("DeathZone");
            _deathZonePrefab.transform.position = DeathZonePoints[0];
            Host.Set(_deathZonePrefab, "_customEffectData", new CustomEffectData { Effect = _effect });
            Host.Set(_deathZonePrefab, "_damageAnim", "");
            Label("DeathZoneLabel", "Death zone", _deathZonePrefab.transform);

            _illnessZonePrefab = Prefab<IllnessZone>("IllnessZone");
            Host.Set(_illnessZonePrefab, "_customEffectDatas", new List<CustomEffectData> { new CustomEffectData { Effect = _effect } });
            Label("IllnessLabel", "Illness", _illnessZonePrefab.transform);
        }

        /// <summary>A text in the world over an object.</summary>
        private static void Label(string name, string text, Transform parent) =>
            Child<TextMeshPro>(name, parent).text = text;

        static partial void BuildArenaEvents(MapScene map)
        {
            var arena = map.Level.GetComponentInChildren<Arena>(true);
            var events = Child<ArenaEventController>("ArenaEventController", map.Controllers);
            Host.Set(arena, "_arenaEventController", events);
            Host.Set(arena, "_miningController", Child<MiningController>("MiningController", map.Controllers));
            Host.Set(events, "_useCooldawn", ArenaEventCooldown);
            Host.Set(events, "_useAfterCannonCooldawn", ArenaEventCannonCooldown);

            var minePoints = new List<Transform>();
            foreach (var point in MinePoints)
                minePoints.Add(Point("MinePoint", arena.transform, point));
            var deathZonePoints = new List<Transform>();
            foreach (var point in DeathZonePoints)
                deathZonePoints.Add(Point("DeathZonePoint", arena.transform, point));

            Host.Set(events, "_arenaEventDatas", new List<ArenaEventData>
            {
                new MinesEventData
                {
                    Weight = 1, Duration = MinesDuration, Points = minePoints, MinesCount = minePoints.Count, Prefab = _minePrefab,
                    MineData = new MineData { DamageInRadiusData = RadiusDamage(MineRadius, MineDamage), ActivateTime = MineActivateTime },
                },
                new DeathZoneEventData
                {
                    Weight = 1, Duration = ZoneEventsDuration, ActivateCondition = GemCount(DeathZoneGems),
                    DeathZones = new List<DeathZoneEventElementData>
                    {
                        new DeathZoneEventElementData
                        {
                            Prefab = _deathZonePrefab,
                            DeathZoneData = new DeathZoneData { DamageInRadiusData = RadiusDamage(2, DeathZoneDamage), DamageInterval = 1, DamageDelay = 1 },
                            MoveDeathZoneData = new MoveDeathZoneData { Points = deathZonePoints, CanMove = true, ChangeTargetTime = 1, Speed = 2 },
                        },
                    },
                },
                new IllnessZoneEventData
                {
                    Weight = 1, Duration = ZoneEventsDuration, ActivateCondition = GemCount(IllnessGems), Prefab = _illnessZonePrefab,
                    IllnessZoneData = new IllnessZoneData { Damage = IllnessDamage, DamageInterval = 2 },
                },
            });
        }

        private static DamageInRadiusData RadiusDamage(float radius, float damage) =>
            new DamageInRadiusData { Radius = radius, Damage = damage, DamageText = $"-{damage}" };

        private static Conditions.ReachedGemCountConditionData GemCount(int gems) =>
            Host.Set(new Conditions.ReachedGemCountConditionData(), "_count", (double)gems);
    }
}
