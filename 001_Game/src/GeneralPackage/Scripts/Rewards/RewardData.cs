/*
 * Base for rewards that are given with an optional context. The context is set before GiveReward
 * and cleared after it, so derived rewards read it only during that call. After giving,
 * TryShowCollectEffect either spawns a pooled effect at the collector's pick-up point or, when no
 * effect is wanted, activates a named child of the current window after a short delay and brings
 * that window to the front.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.Common.Extensions;
using GeneralPackage.Scripts.Common.Pool;
using GeneralPackage.Scripts.UI;
using UnityEngine;

namespace GeneralPackage.Scripts.Rewards
{
    [Serializable]
    public abstract partial class RewardData
    {
        /// <summary>
        /// Valid only between InitContext and ClearContext; null outside of giving a reward.
        /// </summary>
        protected ContextRewardData _contextData;
        
        public void InitContext(ContextRewardData contextRewardData)
        {
            _contextData = contextRewardData;
        }

        public void ClearContext()
        {
            _contextData = null;
        }

        /// <summary>
        /// The items this reward gives; null for a reward that gives none.
        /// </summary>
        public virtual List<ItemInstance> Items => null;

        public abstract void GiveReward();

        protected void TryShowCollectEffect()
        {
            // With no context, nothing is shown.
            if (_contextData != null)
            {
                if (_contextData.IsNeedShowCollectEffect)
                {
                    // Showing the effect requires the context to have a Collector with a pick-up
                    // point.
                    var point = _contextData.Collector.PickUpPoint.position;
                    PoolController.Instance.CreateEffectByPosition(point, _contextData.CollectEffectData);
                }
                else
                {
                    var currentWindow = UIFactory.Instance.CurrentWindow;
                    // The child is looked up by name only when a window is open and the context
                    // names one.
                    if (currentWindow != null && _contextData.MainMenuShowId != null)
                    {
                        var childToShow = currentWindow.transform.GetChildByName(_contextData.MainMenuShowId);

                        var isWorld = childToShow.transform.GetComponentInParent<Canvas>().renderMode == 
                            RenderMode.WorldSpace;
                        // A child on a world-space canvas is shown after 0.5 s; any other render
                        // mode shows it at once.
                        var delay = isWorld ? 0.5f : 0;
                        // The coroutine runs on the current window, so Unity stops it if that
                        // window is disabled or destroyed before the delay ends.
                        currentWindow.StartCoroutine(InvokeWithDelay(() =>
                        {
                            childToShow.SetActive(true);
                            
                            var canvasGroup = currentWindow.gameObject.GetComponent<CanvasGroup>();
                            if (canvasGroup == null)
                            {
                                canvasGroup = currentWindow.gameObject.AddComponent<CanvasGroup>();
                            }

                            // Parent CanvasGroups then no longer affect this window's alpha,
                            // interactable state or raycast blocking.
                            canvasGroup.ignoreParentGroups = true;
                            
                            // Drawn above the other windows.
                            currentWindow.transform.SetAsLastSibling();
                        }, delay));
                    }
                }
            }
        }

        private static IEnumerator InvokeWithDelay(Action action, float delay)
        {
            yield return new WaitForSeconds(delay);
            action.Invoke();
        }
    }
    
}
