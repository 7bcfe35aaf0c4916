/*
 * Draws the gun's reload UI. The building passes its shot-wait progress source to Init and then
 * calls UpdateView each frame. UpdateView shows the time text and progress bar only while a shot
 * cannot be fired, and tints the cost text by whether the player can pay. Cost text changes arrive
 * through IUpdateCost, and the muzzle effect is spawned from the pool at the view's position.
 */
using GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.Pool;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.UI;
using MapManagerPackage.Scripts.Conditions;
using MapManagerPackage.Scripts.UI;
using TMPro;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    public class GunBuildingView : MonoBehaviour, IUpdateCost
    {
        [SerializeField] private ProgressBarUI _progressBarUI;
        [SerializeField] private TextMeshProUGUI _timeText;
        [SerializeField] private TextMeshProUGUI _costText;
        [SerializeField] private Color _defaultCostColor;
        [SerializeField] private Color _notEnoughCostColor;
        [SerializeField] private CustomEffectData _muzzleEffectData;

        private IGetProgress _getShotProgress;

        public void Init(IGetProgress getShotProgress)
        {
            _getShotProgress = getShotProgress;
        }

        public void UpdateCost(ItemInstance cost)
        {
            _costText.text = cost.ToString();
        }

        public void UpdateView(bool canShot, bool hasItems, string timeText)
        {
            _timeText.gameObject.SetActive(!canShot);
            _costText.color = hasItems ? _defaultCostColor : _notEnoughCostColor;
            if (!canShot)
            {
                _timeText.text = timeText;
            }

            UpdateProgressBar(canShot);
        }

        private void UpdateProgressBar(bool canShot)
        {
            if (!canShot)
            {
                // Progress is read only while reloading, so Init must have run before the first
                // UpdateView with canShot false.
                var shotProgress = _getShotProgress.GetProgress();
                _progressBarUI.SetProgress(shotProgress);
            }

            // When the bar is hidden it keeps its last progress until the next reload sets it
            // again.
            _progressBarUI.gameObject.SetActive(!canShot);
        }

        public void PlayMuzzleEffect()
        {
            PoolController.Instance.CreateEffectByPosition(transform.position, _muzzleEffectData);
        }
    }
}
