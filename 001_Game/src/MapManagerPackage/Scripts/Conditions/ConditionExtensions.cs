/*
 * Helpers that treat a null condition as satisfied and check whether a whole list of conditions
 * holds.
 */
using System.Collections.Generic;
using System.Linq;
using GeneralPackage.Scripts.Ads.EventWindow;

namespace MapManagerPackage.Scripts.Conditions
{
    public static class ConditionExtensions
    {
        public static bool IsAllCompleted(this List<ConditionData> conditions)
        {
            var currentDate = Time.GetNow();
            // A GetInventoryForAdsOnlyCondition counts as not completed while now lies strictly
            // between its activation and deactivation dates, even when it is ready. An empty list
            // counts as completed.
            return conditions.All(x =>
                x.IsSafeReady() && !(x is GetInventoryForAdsOnlyCondition adsOnlyCondition &&
                                     currentDate > adsOnlyCondition.Activation.GetDate() &&
                                     currentDate < adsOnlyCondition.Deactivation.GetDate()));
        }

        public static bool IsSafeReady(this ConditionData conditionData) => conditionData == null ||
                                                                            conditionData.IsReady();
    }
}
