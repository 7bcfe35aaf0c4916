
namespace Game.Scripts.Buffs
{
    using GeneralPackage.Items.Scripts.PickUpItems;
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
        /// Presumably marks a buff with no time limit; nothing here reads it.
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
    }
}
