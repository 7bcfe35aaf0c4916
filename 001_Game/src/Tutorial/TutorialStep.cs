/*
 * Abstract base for one tutorial step. Prepare stores the shared arrow, and Start points it at the
 * step's target. Subclasses supply Update and OnDestroy. End hides the arrow and the three hand
 * types, then raises OnEnd so the owning sequence advances.
 */
using System;
using TutorialPackage.Scripts.Arrow;
using UnityEngine;

namespace Tutorial
{
    [Serializable]
    public abstract class TutorialStep
    {
        [SerializeField] protected string _name;
        
        [SerializeField] protected TutorialArrowType _tutorialArrowType;
        [SerializeField] private TutorialArrowRange _tutorialArrowRange;
        [SerializeField] protected GoToTarget _goToTarget;
        
        /// <summary>
        /// Protected for subclasses; End resets it to false.
        /// </summary>
        protected bool _isWaitEnd;
        private TutorialArrow _tutorialArrow;
        
        public Action OnEnd;

        public string Name => _name;
        
        /// <summary>
        /// Must run before Start or End, since both use the stored arrow.
        /// </summary>
        public void Prepare(TutorialArrow tutorialArrow)
        {
            _tutorialArrow = tutorialArrow;
        }
        
        public virtual void Start()
        {
            _tutorialArrow.SetContent(_goToTarget.TutorialArrowTarget, _tutorialArrowType, _tutorialArrowRange);
        }

        public abstract void Update();

        public virtual void End()
        {
            _isWaitEnd = false;
            
            _tutorialArrow.Clear();
            UpdateTutorialHand(TutorialHandType.LEFT_BOTTOM_CLICK, false);
            UpdateTutorialHand(TutorialHandType.RIGHT_BOTTOM_CLICK, false);
            UpdateTutorialHand(TutorialHandType.RIGHT_CENTER, false);
            
            // Raised last, after cleanup, because the sequence's handler starts the next step at
            // once and that step's Start sets fresh arrow content.
            OnEnd?.Invoke();
        }

        protected void UpdateTutorialHand(TutorialHandType type, bool isActive)
        {
            TutorialController.Instance.UpdateHandVisibility(type, isActive);
        }

        public abstract void OnDestroy();
    }
}
