using System;
using Game.Scripts.Clone;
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
    }
}
