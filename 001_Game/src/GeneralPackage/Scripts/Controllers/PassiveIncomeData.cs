using GeneralPackage.Scripts.Inventory;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace GeneralPackage.Scripts.Controllers
{
    /// <summary>
    /// Serializable so a list of these can be filled in the Unity inspector; each entry binds one
    /// income item to its scene objects.
    /// </summary>
    [Serializable]
    public class PassiveIncomeData
    {
        public ItemAsset ItemAsset;
        public PlayerChecker PlayerChecker;
        public List<GameObject> HideObjects;
        public TextMeshProUGUI Text;
        /// <summary>
        /// Upper bound of accumulated time for this income source, in the same units as the timer
        /// that fills it.
        /// </summary>
        public float MaxTime;
        /// <summary>
        /// Added to the collected amount once per collect multiplier level above One.
        /// </summary>
        public float CollectMultiplier;
        /// <summary>
        /// Seconds of income one collection period holds.
        /// </summary>
        public float TimeToCollect;
        /// <summary>
        /// Seconds each rate change brings the collect trigger forward.
        /// </summary>
        public float ShowTriggerOffsetTime;
        public GameObject MaxInfoObject;
        public Sprite BaseInfoIcon;
    }
}
