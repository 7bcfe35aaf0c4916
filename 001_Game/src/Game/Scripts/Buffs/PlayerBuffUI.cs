/*
 * A HUD singleton that shows one buff's icon and remaining time. BuffController sets the asset
 * with SetContent and then calls Show, or calls Hide. While it is shown, every frame the time text
 * is read again from the controller.
 */
using TMPro;
using UnityEngine;
using GeneralPackage.Items.Scripts.PickUpItems;
using GeneralPackage.Scripts.Common.Extensions;
using GeneralPackage.Scripts.Common.Singleton;
using UnityEngine.UI;

namespace Game.Scripts.Buffs
{
    public class PlayerBuffUI : Singleton<PlayerBuffUI>
    {
        [SerializeField]
        private Image _icon;
        
        [SerializeField]
        private TextMeshProUGUI _timeText;
        
        /// <summary>
        /// Must stay an active buff while the HUD is shown, because the controller's time lookup
        /// throws for an asset that is not active.
        /// </summary>
        private BuffAsset _asset;

        private BuffState _state;

        private bool _isShow;
        
        private void Awake()
        {
            Hide();
        }

        public void SetContent(BuffAsset asset, IGetBuffUIIcon buffUIIcon)
        {
            _asset = asset;
            
            _icon.sprite = buffUIIcon.GetBuffUIIcon();
            
            UpdateView();
        }

        private void Update()
        {
            if (_isShow == false)
                return;
            
            UpdateView();
        }

        private void UpdateView()
        {
            // When no timestamp is available, the text keeps the last value it showed.
            if (BuffController.Instance.TryGetCurrentBuffReloadTime(_asset, out long reloadTime) == false)
                return;
            
            // Formats the time value with the ToSimpleFormat extension.
            _timeText.SetText(reloadTime.ToSimpleFormat());
        }

        public void Show()
        {
            gameObject.SetActive(true);
            
            _isShow = true;
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            
            _isShow = false;
        }
    }
}
