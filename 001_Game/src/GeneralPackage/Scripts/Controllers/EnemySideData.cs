using System;
using Game.Scripts.Clone;
using GeneralPackage.Scripts.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GeneralPackage.Scripts.Controllers
{
    /// <summary>
    /// Scene references for one enemy side: its spawner, base, name label and side icon.
    /// </summary>
    [Serializable]
    public class EnemySideData
    {
        public EnemySpawner EnemySpawner;
        public GameObject Base;
        public TextMeshProUGUI NameText;
        public Image CloneSideIcon;
        public EnemySideAnimator Animator;

        /// <summary>
        /// Shows the side's base, name and icon; with the join text the name also says the side joined.
        /// </summary>
        public void ForceShow(bool withJoinText)
        {
            SetVisible(true);

            if (withJoinText)
                NameText.text += GeneralSettings.Instance.JoinEnemyPostfix;
        }

        public void ForceHide()
        {
            SetVisible(false);
        }

        private void SetVisible(bool isVisible)
        {
            Base.SetActive(isVisible);
            NameText.gameObject.SetActive(isVisible);
            CloneSideIcon.gameObject.SetActive(isVisible);
    }
}
}
