/*
 * Tests condition subscriptions and IsAllCompleted on ads time windows. At wraps a time in the
 * round-trip "o" format that EventDate holds. A subscriber is told only when
 * ConditionManager.UpdateCondition runs after its conditions hold.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GeneralPackage.Scripts.Ads.EventWindow;
using MapManagerPackage.Scripts.Conditions;
using Xunit;

namespace Game.Tests
{
    public class ConditionsTests
    {
        private static EventDate At(DateTime time) => new EventDate { Date = time.ToString("o", CultureInfo.InvariantCulture) };

        [Fact]
        public void SubscriberIsToldOnceItsConditionsHoldAndNoMoreAfterClear()
        {
            var window = new GetInventoryForAdsOnlyCondition
            {
                Activation = At(DateTime.Now.AddHours(-1)),
                Deactivation = At(DateTime.Now.AddHours(1))
            };
            var completed = 0;
            var subscriber = new ConditionSubscriber(() => completed++, window);
            // The window is open around the present, so the subscriber is not ready.
            Assert.False(subscriber.IsReady);

            // Moving the end into the past closes the window, and the next update tells the
            // subscriber once.
            window.Deactivation = At(DateTime.Now.AddMinutes(-1));
            ConditionManager.UpdateCondition();
            Assert.True(subscriber.IsReady);
            Assert.Equal(1, completed);

            subscriber.Clear();
            // After Clear, a further update does not call the subscriber again.
            ConditionManager.UpdateCondition();
            Assert.Equal(1, completed);
        }

        [Fact]
        public void AMissingConditionCountsAsMetButAnOpenAdsWindowDoesNot()
        {
            var open = new GetInventoryForAdsOnlyCondition
            {
                Activation = At(DateTime.Now.AddHours(-1)),
                Deactivation = At(DateTime.Now.AddHours(1))
            };

            // A null entry counts as met, while an open window makes the list incomplete.
            Assert.True(new List<ConditionData> { null }.IsAllCompleted());
            Assert.False(new List<ConditionData> { null, open }.IsAllCompleted());
        }
    }
}
