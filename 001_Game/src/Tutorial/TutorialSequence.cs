/*
 * Plays an ordered list of tutorial steps one at a time. PrepareSteps must run first to give each
 * step the shared arrow and hook its OnEnd; Play then starts step 0. Each step's end advances the
 * index, and moving past the last step raises OnSequenceEnd. While a step is active, Update passes
 * the frame tick to it.
 */
using System;
using System.Collections.Generic;
using AnalyticsPackage.Scripts;
using MapManagerPackage.Scripts.Conditions;
using TutorialPackage.Scripts.Arrow;
using UnityEngine;

namespace Tutorial
{
    public class TutorialSequence : MonoBehaviour
    {
        [SerializeField] private string _name;
        [SerializeReference] private List<TutorialStep> _steps;
        [SerializeReference] private ConditionData _startConditionData;
        [SerializeReference] private ConditionData _forceEndConditionData;
        
        private bool _isPlay;
        /// <summary>
        /// Starts at -1 so the first increment in TryStartNextStep lands on index 0.
        /// </summary>
        private int _currentIndexStep = -1;
        private TutorialStep _currentTutorialStep;
        
        public Action OnSequenceEnd;

        public string Name => _name;

        private void Update()
        {
            // Guards against ticking before Play or after the last step.
            if (_isPlay)
            {
                _currentTutorialStep.Update();
            }
        }

        private void OnDestroy()
        {
            // Dropping handlers keeps a destroyed sequence from calling back into the controller.
            OnSequenceEnd = null;
            foreach (var step in _steps)
                step.OnDestroy();
        }

        public void PrepareSteps(TutorialArrow tutorialArrow)
        {
            foreach (var step in _steps)
            {
                step.Prepare(tutorialArrow);
                step.OnEnd += OnStepEnd;
            }
        }

        public void Play()
        {
            TryStartNextStep();
        }

        /// <summary>
        /// A sequence with no start condition can play at once.
        /// </summary>
        public bool CanPlay()
        {
            return _startConditionData.IsSafeReady();
        }

        public bool CanForceComplete()
        {
            return _forceEndConditionData.IsReady();
        }
        
        private bool TryStartNextStep()
        {
            _currentIndexStep++;
            
            // With 3 steps, reaching index 3 means all are done; an empty list ends on the first
            // Play call.
            if (_currentIndexStep >= _steps.Count)
            {
                // Cleared before invoking, because the controller's handler destroys this sequence
                // and Update must stop ticking the finished step.
                _isPlay = false;
                OnSequenceEnd?.Invoke();
                
                return false;
            }
            
            _currentTutorialStep = _steps[_currentIndexStep];
            ProxyAnalytics.SendTutorialStep(_name, _currentIndexStep, _currentTutorialStep.Name);
            _currentTutorialStep.Start();
            _isPlay = true;
            
            return true;
        }
        
        private void OnStepEnd()
        {
            // Each step's End triggers this, so the next step starts within that same call.
            TryStartNextStep();
        }
    }
}
