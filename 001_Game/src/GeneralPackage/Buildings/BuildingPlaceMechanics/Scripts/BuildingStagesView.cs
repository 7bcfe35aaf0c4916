/*
 * Shows a building's construction as a row of stage objects, one per 100 points of the progress
 * read from IGetProgress. Init activates and scales the stages that the current progress already
 * covers, then subscribes HideAll to every hide condition. After that, CheckNextStage is called
 * from outside. Each call reveals at most one more stage; once all stages are out, it watches for
 * progress falling, which hides everything, or else shows the end views once. _currentStageIndex,
 * the count of revealed stages, is the state these steps share, and _wasHideAll stops all further
 * stage work.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Scripts.Clone.AI;
using MapManagerPackage.Scripts.Conditions;
using UnityEngine;

namespace GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts
{
    public class BuildingStagesView : MonoBehaviour
    {
        #region Private Fields
        
        private const float ScaleTime = 1f;
        /// <summary>
        /// Delay in seconds before the end views appear when construction finishes live;
        /// CheckNextStage uses 0 instead while loading.
        /// </summary>
        private const float ActivateEndViewsDelay = 1.1f;

        [SerializeField] private List<GameObject> _buildingParts;
        [SerializeField] private List<NeedActivateView> _endActivateViews;
        [SerializeField] private List<GameObject> _hideAfterBuildViews;
        [SerializeField] private List<GameObject> _hideExternalViews;

        /// <summary>
        /// Number of stages revealed so far, which is also the index of the next stage to reveal;
        /// it only ever grows.
        /// </summary>
        private int _currentStageIndex;
        /// <summary>
        /// Last progress seen after completion; a later reading below it hides the building.
        /// </summary>
        private float _currentPercent;

        private IGetProgress _getProgress;

        private bool _wasNeedActivation;
        private bool _wasHideAll;

        private ConditionSubscriber _hideSubscriber;
        public Action OnHideAll;
        
        #endregion

        #region Public Methods

        /// <summary>
        /// Must run before CheckNextStage, which reads _getProgress.
        /// </summary>
        public void Init(IGetProgress getProgress, List<ConditionData> hideConditionDatas)
        {
            _getProgress = getProgress;
            TryShowBuildingOnStart();
            UpdateBuildProgressOnStart();

            foreach (var conditionData in hideConditionDatas)
            {
                var subscriber = conditionData.CreateConditionSubscriber();
                // Any one of these conditions firing hides the whole building.
                subscriber.AddAction(HideAll);
                subscriber.Subscribe();
            }
        }

        private bool TryShowBuildingOnStart()
        {
            if (_buildingParts == null)
                return false;

            var buildProgress = _getProgress.GetPercentProgress();
            // Stages to show: 120 gives Ceiling(1.2) = 2, 0 gives none, and an exact 200 gives 2,
            // leaving the second stage at full scale.
            var index = (int)Math.Ceiling(buildProgress / 100);

            // Also bounded by the part count, so progress beyond the last stage does not index
            // past the list.
            while (_currentStageIndex < index && _currentStageIndex < _buildingParts.Count)
            {
                _buildingParts[_currentStageIndex].gameObject.SetActive(true);
                _currentStageIndex += 1;
                
            }

            // Already complete when loaded, so the end views are started with no delay.
            if (_currentStageIndex == _buildingParts.Count)
            {
                StartCoroutine(ActivateEndViews(0f));
                HideAfterBuildViews();
            }

            // Earlier stages are fully grown; only the newest one is scaled by its own part of the
            // progress: 250 gives the third stage 0.5.
            for (var i = 0; i < _currentStageIndex; i++)
            {
                _buildingParts[i].transform.localScale = Vector3.one;
            }
            
            if(_currentStageIndex > 0)
                _buildingParts[_currentStageIndex - 1].transform.localScale = new Vector3(1, (_getProgress.GetPercentProgress() - 100f * (_currentStageIndex - 1)) / 100f, 1);
            
            return true;
        }
        
        private void UpdateBuildProgressOnStart()
        {
            var percent = _getProgress.GetPercentProgress();
            // Sets the newest stage's scale again; the guards skip zero progress and an index past
            // the list. For example, 120 scales stage two to (120 - 100) / 100 = 0.2 in y.
            if (percent > 0 && _currentStageIndex > 0  && _currentStageIndex-1 < _buildingParts.Count)
                _buildingParts[_currentStageIndex - 1].transform.localScale = new Vector3(1, (percent - 100f * (_currentStageIndex - 1)) / 100f, 1);
        }

        public void CheckNextStage(bool isLoading)
        {
            // Only when all stages are out and the building is not hidden does progress get
            // compared against _currentPercent.
            if (_currentStageIndex >= _buildingParts.Count && _wasHideAll == false)
            {
                var percent = _getProgress.GetPercentProgress();
                
                // Progress dropping below the last reading, for example 300 then 250, hides the
                // whole building.
                if (percent < _currentPercent)
                    HideAll();
                else
                {
                    _currentPercent = percent;
                    // This flag makes the end views and the after-build hiding happen once,
                    // however many later calls arrive.
                    if (_wasNeedActivation == false)
                    {
                        _wasNeedActivation = true;
                        // While loading they show at once; live completion waits
                        // ActivateEndViewsDelay.
                        StartCoroutine(ActivateEndViews(isLoading ? 0 : ActivateEndViewsDelay));
                        HideAfterBuildViews();
                    }
                }
            }
            else if (_currentStageIndex < _buildingParts.Count)
            {
                ShowNewStage(_buildingParts[_currentStageIndex]);
            }
        }
        
        /// <summary>
        /// Reveals one stage at zero scale and counts it, so the next call moves on to the
        /// following part.
        /// </summary>
        private void ShowNewStage(GameObject newStage)
        {
            newStage.SetActive(true);
            
            newStage.transform.localScale = Vector3.zero;
            _currentStageIndex += 1;
        }

        private void HideAll()
        {
            // Set first, so CheckNextStage stops all stage work from here on.
            _wasHideAll = true;
            OnHideAll?.Invoke();
            StartCoroutine(ActivateEndViews(0));
            HideAllBuildingParts();
        }

        private void HideAllBuildingParts()
        {
            if (_buildingParts == null)
                return;
            
            foreach (var building in _buildingParts)
            {
                building.SetActive(false);
            }
        }

        private IEnumerator ActivateEndViews(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            
            foreach (var activateView in _endActivateViews)
            {
                // Only views that are still hidden get shown, so repeated calls do not show a view
                // twice.
                if (activateView.IsHide == false)
                    continue;
                
                activateView.Show();
            }
        }
        
        private void HideAfterBuildViews()
        {
            foreach (var view in _hideAfterBuildViews)
            {
                view.SetActive(false);
            }
        }

        private void HideExternalViews()
        {
            foreach (var view in _hideExternalViews)
            {
                view.SetActive(false);
            }
        }
        #endregion
    }
}
