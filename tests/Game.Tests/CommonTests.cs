/*
 * Tests the shared pooling Container and the WeightRandom picker, both without a launched scene.
 */
using System.Linq;
using GeneralPackage.Scripts.Common.Pool;
using GeneralPackage.Scripts.Common.WeightRandom;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CommonTests
    {
        [Fact]
        public void TheEffectsPoolHandsOutAReturnedInstanceAgain()
        {
            Host.Reset();
            var prefab = Host.Prefab("Coin").transform;
            var pool = new Container<Transform>(prefab, new GameObject("Pool").transform);

            var first = pool.GetValue();
            var second = pool.GetValue();
            // Returning the first instance to the pool makes it available again.
            pool.SetObject(first, false);

            Assert.NotSame(first, second);
            Assert.Same(first, pool.GetValue());
            // Two are active because the returned instance was handed out again alongside the
            // second.
            Assert.Equal(2, pool.ActiveItems.Count());
        }

        [Fact]
        public void ArenaEventsAndRewardsPickedByWeightNeverTakeAZeroWeight()
        {
            var random = new WeightRandom<string>();
            // Weights are 0, 9 and 1 for "never", "often" and "rarely".
            random.AddElementsRange(new[] { "never", "often", "rarely" }, s => s == "never" ? 0 : s == "often" ? 9 : 1);

            var picks = Enumerable.Range(0, 200).Select(_ => random.GetRandomElements(1).Single()).ToList();

            Assert.DoesNotContain("never", picks);
            Assert.True(picks.Count(p => p == "often") > picks.Count(p => p == "rarely"));
            // Asking for three distinct picks returns only the two with nonzero weight.
            Assert.Equal(new[] { "often", "rarely" }, random.GetRandomElements(3).OrderBy(s => s));
        }
    }
}
