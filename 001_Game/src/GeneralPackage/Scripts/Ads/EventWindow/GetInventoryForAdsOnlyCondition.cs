/*
 * A condition that is met outside a dated window and unmet inside it, judged on the device's local
 * clock; progress is 1 when met, 0 otherwise.
 */
using System;
using Conditions;
using MapManagerPackage.Scripts.Conditions;
using UI.Basic;

namespace GeneralPackage.Scripts.Ads.EventWindow
{
    /// <summary>
    /// While its event window is open, inventory is given for ads only, so the condition is not met.
    /// </summary>
    [Serializable]
    public class GetInventoryForAdsOnlyCondition : ConditionData
    {
        public EventDate Activation;
        public EventDate Deactivation;

        /// <summary>
        /// Both ends are exclusive, so at exactly the activation or deactivation moment the window
        /// counts as closed; the dates are parsed again on every check.
        /// </summary>
        private bool IsWindowOpen => Time.GetNow() > Activation.GetDate() && Time.GetNow() < Deactivation.GetDate();

        public override TypeCondition TypeCondition => TypeCondition.GetInventoryForAdsOnly;

        public override bool IsReady() => !IsWindowOpen;

        public override int GetCurrentProgress() => IsReady() ? 1 : 0;

        public override string GetCurrentProgressText() => IsReady() ? LocalizationWrapper.Complete : LocalizationWrapper.NotAComplete;

        /// <summary>
        /// The key comes from the enum name in capitals, giving
        /// PROGRESS_GETINVENTORYFORADSONLY_WINDOW, filled with both date strings as stored.
        /// </summary>
        public override string GetTextCondition() =>
            LocalizationWrapper.GetParamText($"PROGRESS_{TypeCondition.ToString().ToUpper()}_WINDOW", new object[] { Activation.Date, Deactivation.Date });

        public override string GetExtendedTextCondition() => GetTextCondition();
    }
}
