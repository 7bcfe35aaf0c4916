/*
 * Runs the tutorial as a chain of sequences, one at a time. Init fills the playable list (every
 * configured sequence while the saved tutorial flag is on, none otherwise), subscribes to each
 * sequence's end, and tries to start one. When a sequence ends, it is dropped from the list,
 * reported to analytics and destroyed, and the next playable one is tried. Once the list is empty,
 * the saved flag is cleared. Separately, it keeps at most one tutorial hand per hand type and
 * passes visibility changes on to it.
 */
using System.Collections.Generic;
using AnalyticsPackage.Scripts;
using GeneralPackage;
using GeneralPackage.Scripts.Common.Singleton;
using MapManagerPackage.Scripts.Conditions;
using TutorialPackage.Scripts.Arrow;
using UnityEngine;

namespace Tutorial
{
    public class TutorialController : Singleton<TutorialController>
    {
        [SerializeField] private TutorialArrow _tutorialArrow;
        [SerializeField] private List<TutorialSequence> _sequences;
        
        private TutorialSequence _currentTutorialSequence;
        /// <summary>
        /// NONE means no sequence is running; TryPlayTutorialSequence returns early otherwise, so
        /// only one sequence plays at a time.
        /// </summary>
        private TutorialPlayState _tutorialState = TutorialPlayState.NONE;

        private List<TutorialSequence> _preparedSequences;
        /// <summary>
        /// One hand per type; RemoveHand leaves the key mapped to null rather than removing it.
        /// </summary>
        private Dictionary<TutorialHandType, TutorialHandUI> _hands = new Dictionary<TutorialHandType, TutorialHandUI>();
        
        private void OnDestroy()
        {
            foreach (var sequence in _sequences)
            {
                sequence.OnSequenceEnd -= ReactOnTutorialEvent;
            }
            
            // Assigning null drops every handler on the static event, not only ones added from
            // this controller.
            TutorialEventController.OnTutorialEvent = null;
        }

        public void Init(Player player)
        {
            // This list starts empty, and only capacity is reserved. PrepareSteps adds the
            // sequences that can still be played.
            _preparedSequences = new List<TutorialSequence>(_sequences.Count);
           
            // The arrow is initialised before sequences are prepared and started, because steps
            // move it from their Start.
            _tutorialArrow.Init(player.transform);
            
            PrepareSteps();
            TryPlayTutorialSequence();
        }

        private void PrepareSteps()
        {
            foreach (var sequence in _sequences)
            {
                if (!CanPrepareSequence(sequence))
                    continue;

                sequence.PrepareSteps(_tutorialArrow);
                // The sequence reports its end back here, which completes it and tries to play the
                // next one.
                sequence.OnSequenceEnd += ReactOnTutorialEvent;
                _preparedSequences.Add(sequence);
            }
        }

        /// <summary>
        /// Sequences play only while the save says the tutorial is on.
        /// </summary>
        private bool CanPrepareSequence(TutorialSequence tutorialSequence)
        {
            return SaveManager.GameState.TutorialState.IsTutorial;
        }
        
        private bool TryForceCompleteTutorialSequence(TutorialSequence tutorialSequence)
        {
            if (!tutorialSequence.CanForceComplete())
            {
                return false;
            }

            CompleteTutorialSequence(tutorialSequence, true);
            return true;
        }

        private void CompleteTutorialSequence(TutorialSequence tutorialSequence, bool isForce)
        {
            // Removal comes first so the count check below sees only the sequences still left.
            _preparedSequences.Remove(tutorialSequence);
            // State is reset before any new play attempt, since TryPlayTutorialSequence does
            // nothing unless the state is NONE.
            _tutorialState = TutorialPlayState.NONE;
            _currentTutorialSequence = null;
            ProxyAnalytics.SendTutorialCompleted(tutorialSequence.Name, isForce);

            // The last sequence done ends the tutorial for good.
            if (_preparedSequences.Count == 0)
            {
                SaveManager.GameState.TutorialState.IsTutorial = false;
                SaveManager.Save();
            }
            
            // This can run inside the sequence's own end callback; Unity delays Destroy until
            // after the current update loop, so the object stays usable while that call returns.
            Destroy(tutorialSequence.gameObject);
            
            // A forced completion restarts play here; on the normal path FinishTutorialSequence
            // does it after this returns.
            if (isForce)
            {
                TryPlayTutorialSequence();
            }
        }
        
        private void TryPlayTutorialSequence()
        {
            if (_tutorialState != TutorialPlayState.NONE)
            {
                return;
            }

            // Scans from the end, so later sequences in the list take priority; e.g. if indices 0
            // and 2 can both play, index 2 starts. If none can, nothing starts until the next
            // completion or Init.
            for (var i = _preparedSequences.Count - 1; i >= 0; i--)
            {
                if (_preparedSequences[i].CanPlay())
                {
                    _currentTutorialSequence = _preparedSequences[i];
                    _currentTutorialSequence.Play();
                    _tutorialState = TutorialPlayState.PLAY;

                    break;
                }
            }
        }

        private void FinishTutorialSequence()
        {
            CompleteTutorialSequence(_currentTutorialSequence, false);
            TryPlayTutorialSequence();
        }

        /// <summary>
        /// Handler for every prepared sequence's OnSequenceEnd.
        /// </summary>
        private void ReactOnTutorialEvent()
        {
            FinishTutorialSequence();
        }

        public void AddHand(TutorialHandUI hand)
        {
            // An existing hand of the same type is unsubscribed and hidden before the new one
            // takes its slot.
            if (_hands.TryGetValue(hand.Type, out var currentActiveHand))
            {
                if (currentActiveHand != null)
                {
                    currentActiveHand.OnWantsToEnableOtherHand -= RemoveHand;
                    UpdateHandVisibility(hand.Type, false);
                }
            }

            // When the hand raises this event with a type, that type's entry is cleared.
            hand.OnWantsToEnableOtherHand += RemoveHand;
            _hands[hand.Type] = hand;
        }

        public void RemoveHand(TutorialHandType type)
        {
            if (!_hands.TryGetValue(type, out var currentHand) || currentHand == null)
            {
                return;
            }

            // Set to null instead of removed, so UpdateHandVisibility still finds the key and then
            // skips it.
            _hands[type] = null;
            currentHand.OnWantsToEnableOtherHand -= RemoveHand;
        }

        public void UpdateHandVisibility(TutorialHandType type, bool isActive)
        {
            if (!_hands.TryGetValue(type, out var currentHand))
            {
                return;
            }
            
            // The null check skips types whose hand was removed.
            currentHand?.UpdateVisibility(isActive);
        }
    }
}
