/*
 * Serializable pickup settings: delay, manual-init flag, a reward held by reference so subclasses
 * keep their fields, and save flag and id.
 */
using System;
using GeneralPackage.Scripts.Rewards;
using UnityEngine;

namespace GeneralPackage.Items.Scripts.PickUpItems
{
    [Serializable]
    public class PickUpItemData
    {
        public float PickUpDelay;
        public bool IsInitManually;
        
        [SerializeReference]
        public RewardData RewardData;
        public bool IsNeedSave;
        public string SaveId;
    }
}
