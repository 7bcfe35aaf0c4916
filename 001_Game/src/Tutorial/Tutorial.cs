using System;
using Game.Scripts.Buildings;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Inventory;
using UnityEngine;
using MapManagerPackage.Scripts.Conditions;

namespace Tutorial
{
    public class TutorialHandUI : MonoBehaviour
    {
        [SerializeField] private TutorialHandType _tutorialHandType;
        /// <summary>
        /// Protected, so subclasses that override Init or OnDestroy can read the active state.
        /// </summary>
        protected bool _isActiveTutorial;

        public TutorialHandType Type => _tutorialHandType;

        /// <summary>
        /// Raised with this hand's type when it wants its slot in the controller freed for
        /// another hand.
        /// </summary>
        public Action<TutorialHandType> OnWantsToEnableOtherHand;

        /// <summary>
        /// Awake is private and not virtual. Subclasses can only customize Init and OnDestroy.
        /// </summary>
        private void Awake()
        {
        }

        protected virtual void Init()
        {
        }

        public void Show()
        {
        }

        public void HideAndClear()
        {
        }

        /// <summary>
        /// Shows the hand or hides it.
        /// </summary>
        public void UpdateVisibility(bool isActive)
        {
            if (isActive)
                Show();
            else
                Hide();
        }

        private void Hide()
        {
        }

        protected virtual void OnDestroy()
        {
        }
    }

    /// <summary>
    /// Steps are Serializable, so their fields are saved inline in the object that lists them.
    /// </summary>
    [Serializable]
    public class DummyTutorialStep : TutorialStep
    {
        public override void Start()
        {
        }

        public override void Update()
        {
        }

        public override void OnDestroy()
        {
        }
    }

    [Serializable]
    public class GetPassiveIncomeTutorialStep : TutorialStep
    {
        [SerializeField] private ItemAsset _itemAsset;

        public override void Start()
        {
        }

        public override void Update()
        {
        }

        public override void End()
        {
        }

        public override void OnDestroy()
        {
        }

        private void TryEnd(ItemAsset itemAsset)
        {
        }

        private void Clear()
        {
        }
    }

    [Serializable]
    public class GoToTargetTutorialStep : TutorialStep
    {
        [SerializeField] private bool IsCompleteByNearObject;

        /// <summary>
        /// SerializeReference lets this field hold any ConditionData subclass and keeps its
        /// concrete type when saved. A plain SerializeField would store only the declared base
        /// type.
        /// </summary>
        [SerializeReference] private ConditionData _completeConditionData;

        [SerializeField] private TutorialHandType _tutorialHandType;

        public override void Start()
        {
        }

        public override void Update()
        {
        }

        public override void End()
        {
        }

        public override void OnDestroy()
        {
        }

        private void TryEnd()
        {
        }

        private void Clear()
        {
        }
    }

    [Serializable]
    public class ShowUITutorialStep : TutorialStep
    {
        /// <summary>
        /// TextArea gives the hint text a multi-line box in the inspector.
        /// </summary>
        [TextArea] [SerializeField] private string _text;
        [SerializeField] private Sprite _sprite;

        public override void Start()
        {
        }

        public override void Update()
        {
        }

        public override void OnDestroy()
        {
        }

        private void OnCloseTutorialWindow()
        {
        }
    }

    [Serializable]
    public class TeleportTutorialStep : TutorialStep
    {
        [SerializeField] private TeleportDestinationType _destinationType;

        public override void Start()
        {
        }

        public override void Update()
        {
        }

        public override void End()
        {
        }

        public override void OnDestroy()
        {
        }

        private void TryEnd()
        {
        }

        private void Clear()
        {
        }
    }
}
