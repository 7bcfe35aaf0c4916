using UnityEngine;
using UnityEngine.UI;

namespace GeneralPackage.Scripts.Common.ToolTips
{
    /// <summary>
    /// One shown tip: the icon of its data.
    /// </summary>
    public class BaseInfoCell : MonoBehaviour
    {
        [SerializeField] private Image _icon;

        public void SetContent(BaseInfoData data)
        {
            _icon.sprite = data.Icon;
        }
    }
}
