using System;
using Game.Scripts.Buildings;
using GeneralPackage;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.Inventory;
using UnityEngine;
using MapManagerPackage.Scripts.Conditions;
using Tutorial.UI;
using Object = UnityEngine.Object;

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
            _isActiveTutorial = SaveManager.GameState.TutorialState.IsTutorial;
            if (_isActiveTutorial)
                Init();

            Hide();
        }

        /// <summary>
        /// Registers the hand with the controller, which shows it when a step asks for its type.
        /// </summary>
        protected virtual void Init()
        {
            TutorialController.Instance.AddHand(this);
        }

        public void Show()
        {
            if (!_isActiveTutorial)
                return;

            gameObject.SetActive(true);
        }

        /// <summary>
        /// Hides the hand and frees its slot in the controller.
        /// </summary>
        public void HideAndClear()
        {
            Hide();
            OnWantsToEnableOtherHand?.Invoke(_tutorialHandType);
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
            gameObject.SetActive(false);
        }

        protected virtual void OnDestroy()
        {
            OnWantsToEnableOtherHand?.Invoke(_tutorialHandType);
        }
    }

    /// <summary>
    /// Steps are Serializable, so their fields are saved inline in the object that lists them.
    /// </summary>
    [Serializable]
    public class DummyTutorialStep : TutorialStep
    {
        /// <summary>
        /// Ends at once, with no arrow.
        /// </summary>
        public override void Start()
        {
            End();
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

        /// <summary>
        /// Points at the income and shows its trigger at once; the step ends when income of its item
        /// is collected.
        /// </summary>
        public override void Start()
        {
            base.Start();
            _isWaitEnd = true;
            PassiveIncomeController.Instance.OnIncomeCollected += TryEnd;
            PassiveIncomeController.Instance.ForceShowIncomeTrigger(_itemAsset);
        }

        public override void Update()
        {
        }

        public override void End()
        {
            Clear();
            base.End();
        }

        public override void OnDestroy()
        {
            Clear();
        }

        private void TryEnd(ItemAsset itemAsset)
        {
            if (_isWaitEnd && itemAsset == _itemAsset)
                End();
        }

        private void Clear()
        {
            if (PassiveIncomeController.IsAwake)
                PassiveIncomeController.Instance.OnIncomeCollected -= TryEnd;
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

        /// <summary>
        /// Shows the arrow and the hand; the step ends when the player reaches the target, or, when
        /// it is not completed by the target, once its condition is ready.
        /// </summary>
        public override void Start()
        {
            base.Start();
            _isWaitEnd = true;
            UpdateTutorialHand(_tutorialHandType, true);

            if (IsCompleteByNearObject)
                _goToTarget.PlayerChecker.OnPlayerEnter += TryEnd;
        }

        public override void Update()
        {
            if (!IsCompleteByNearObject && _completeConditionData.IsSafeReady())
                TryEnd();
        }

        public override void End()
        {
            Clear();
            base.End();
        }

        public override void OnDestroy()
        {
            Clear();
        }

        private void TryEnd()
        {
            if (_isWaitEnd)
                End();
        }

        private void Clear()
        {
            _goToTarget.PlayerChecker.OnPlayerEnter -= TryEnd;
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

        /// <summary>
        /// Shows the tutorial window with the text and the sprite; the step ends when it is closed.
        /// </summary>
        public override void Start()
        {
            UITutorialControler.Instance.UITutorialWindow.Init(_text, _sprite, OnCloseTutorialWindow);
        }

        public override void Update()
        {
        }

        public override void OnDestroy()
        {
        }

        private void OnCloseTutorialWindow()
        {
            End();
        }
    }

    [Serializable]
    public class TeleportTutorialStep : TutorialStep
    {
        [SerializeField] private TeleportDestinationType _destinationType;

        private Player _player;

        /// <summary>
        /// Points at the teleport; the step ends once the player's destination is the step's.
        /// </summary>
        public override void Start()
        {
            base.Start();
            _isWaitEnd = true;
            _player = Object.FindObjectOfType<Player>();
        }

        public override void Update()
        {
            TryEnd();
        }

        public override void End()
        {
            Clear();
            base.End();
        }

        public override void OnDestroy()
        {
            Clear();
        }

        private void TryEnd()
        {
            if (_isWaitEnd && _player.Data.TeleportDestinationType == _destinationType)
                End();
        }

        private void Clear()
        {
            _player = null;
        }
    }
}
