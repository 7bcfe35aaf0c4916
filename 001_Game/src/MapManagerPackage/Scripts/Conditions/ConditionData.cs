using System;
using System.Collections.Generic;

namespace MapManagerPackage.Scripts.Conditions
{
    /// <summary>
    /// Base for win and lose conditions; serialized by reference from MapAsset lists.
    /// </summary>
    [Serializable]
    public abstract class ConditionData
    {
        public abstract global::Conditions.TypeCondition TypeCondition { get; }
        public abstract bool IsReady();
        public abstract int GetCurrentProgress();
        /// <summary>
        /// Progress as display text, separate from the numeric progress above.
        /// </summary>
        public abstract string GetCurrentProgressText();
        public abstract string GetTextCondition();
        public abstract string GetExtendedTextCondition();

        /// <summary>
        /// A new subscriber tracking only this condition; each caller gets its own, so clearing one
        /// leaves the others.
        /// </summary>
        public ConditionSubscriber CreateConditionSubscriber() => new ConditionSubscriber(new List<ConditionData> {this});
    }
}
