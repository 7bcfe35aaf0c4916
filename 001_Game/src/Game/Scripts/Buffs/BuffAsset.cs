
namespace Game.Scripts.Buffs
{
    using GeneralPackage.Buildings.Main.Scripts;
    using GeneralPackage.Items.Scripts.PickUpItems;
    using GeneralPackage.Scripts.Common;
    using GeneralPackage.Scripts.Inventory;
    using MapManagerPackage.Scripts.Conditions;
    using UI;
    using UnityEngine;

    /// <summary>
    /// Editor data for one buff: identity, display, duration and prices.
    /// </summary>
    public class BuffAsset : ScriptableObject
    {
        public string Id;
        
        public string DisplayName;

        /// <summary>
        /// Keeps the buff's state in the saved game instead of the current match only.
        /// </summary>
        public bool IsOnCloudState;

        /// <summary>
        /// Marks a buff with no time limit: it lasts until it finishes by itself.
        /// </summary>
        public bool IsAlways;

        /// <summary>
        /// Its unit is not shown here; compare it with the Unix end time only after checking.
        /// </summary>
        public long Duration;
        public ItemInstance Cost;

        [SerializeReference, Space]
        public ConditionData UnlockGeneralCostConditionData;
        public ItemInstance StartCost;
        
        public Sprite Icon;

        [SerializeField] protected string _additionalText;

        [Header("Analytics")]
        public double AnalyticsValue;

        /// <summary>
        /// Virtual so subclasses can build the text instead of returning the fixed field.
        /// </summary>
        public virtual string GetAdditionalText() => _additionalText;

        /// <summary>
        /// Builds the live buff of this asset; without a saved state a new one starts now and
        /// lasts Duration.
        /// </summary>
        public Buff CreateBuff(BuffState state = null)
        {
            if (state == null)
            {
                state = new BuffState(Id);
                state.LaunchTime = TimeManager.TimeStamp;
                state.Data.Time.Value = Duration;
            }

            state.Asset = this;
            return CloneFactory.CreateBuff(this, state);
    }
}
}
