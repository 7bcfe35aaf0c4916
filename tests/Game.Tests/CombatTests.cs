/*
 * Unit tests for health and regen that need no launched scene: each test resets the Host and
 * builds its own units. Unit makes PlayerData on a new GameObject and starts it at the given
 * maximum health. Regenerating is an ICanRegen that the test can switch off and on.
 */
using System.Collections.Generic;
using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;
using Game.Scripts.Controllers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CombatTests
    {
        private class Regenerating : ICanRegen
        {
            /// <summary>
            /// A public field, so a test can block or allow regen between updates.
            /// </summary>
            public bool Can = true;
            public bool CanRegen() => Can;
        }

        private static PlayerData Unit(string name, float maxHp)
        {
            var data = new PlayerData(new GameObject(name).AddComponent<PlayerMove>(), null, CloneTargetType.Clone);
            data.Health.SetBaseMaxHp(maxHp);
            // Respawning after setting the base maximum starts the unit at full health.
            data.Health.RespawnWithMaxHp();
            return data;
        }

        [Fact]
        public void AKillIsCountedOnceForTheKillersSideAndABlowFromNoUnitForNoSide()
        {
            Host.Reset();
            var killer = Unit("Killer", 10);
            var victim = Unit("Victim", 10);
            var kills = new List<(CloneSide, CloneSide)>();
            var deaths = 0;
            void OnKill(CloneSide from, CloneSide to) => kills.Add((from, to));
            void OnDie(CloneSide from, CloneSide to) => deaths++;
            GameEvents.KillDieCloneActions.OnKill += OnKill;
            GameEvents.KillDieCloneActions.OnDie += OnDie;
            try
            {
                // 4 of 10 health leaves 6, so the victim is not killed.
                victim.Health.Damage(killer, 4, out var firstKilled);
                // 6 more brings the victim to 0 and reports the kill.
                victim.Health.Damage(killer, 6, out var secondKilled);
                // Hitting an already dead victim adds no second kill.
                victim.Health.Damage(killer, 6, out _);
                // A blow with no source unit is reported with CloneSide.None as the killer's side.
                killer.Health.Damage(null, 10, out _);

                Assert.False(firstKilled);
                Assert.True(secondKilled);
                Assert.Equal(new[] { (CloneSide.Player, CloneSide.Player), (CloneSide.None, CloneSide.Player) }, kills);
                Assert.Equal(2, deaths);
                Assert.True(victim.IsDead);
            }
            finally
            {
                GameEvents.KillDieCloneActions.OnKill -= OnKill;
                GameEvents.KillDieCloneActions.OnDie -= OnDie;
            }
        }
    
        [Fact]
        public void RegenHealsOncePerIntervalUntilFullAndOnlyWhileAllowed()
        {
            Host.Reset();
            var unit = Unit("Regenerating", 10);
            unit.Health.Damage(null, 5, out _);
            var canRegen = new Regenerating();
            var regen = new HealthRegenLogic(canRegen);
            // The settings heal 2 health once per 1 s interval.
            regen.Init(unit.Health, unit, new RegenData { RegenTime = 1, RegenCount = 2, IsAllTeleportDestinationType = true },
                canRegen, null);

            // Half an interval does not heal.
            regen.DoUpdate(0.5f);
            Assert.Equal(5, unit.Health.CurrentHp);
            // Completing the interval heals 5 to 7.
            regen.DoUpdate(0.5f);
            Assert.Equal(7, unit.Health.CurrentHp);
            canRegen.Can = false;
            // While regen is blocked, a whole interval heals nothing.
            regen.DoUpdate(1);
            Assert.Equal(7, unit.Health.CurrentHp);
            canRegen.Can = true;
            // Three allowed intervals at 2 each cover the 3 missing health, so the unit ends full.
            regen.DoUpdate(1);
            regen.DoUpdate(1);
            regen.DoUpdate(1);
            Assert.True(unit.Health.IsFullHp);
        }
    }
}
