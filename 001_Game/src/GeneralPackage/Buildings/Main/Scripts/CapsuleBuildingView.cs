/*
 * Shows one buff icon under a parent that is visible only while the capsule is unlocked. With no
 * unlock source set, the parent is shown.
 */
using GeneralPackage.Scripts.Common;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    public class CapsuleBuildingView : MonoBehaviour
    {
        [SerializeField]
        private Transform _buffIconParent;
        
        [SerializeField]
        private Transform _buffIconPoint;
        
        private GameObject _buffIconGO;

        private IGetUnlocked _getUnlocked;
        
        public void Init(IGetUnlocked getUnlocked)
        {
            _getUnlocked = getUnlocked;
        }

        public void AddBuffIcon(GameObject prefab)
        {
            // Adding replaces any current icon, so at most one exists.
            RemoveBuffIcon();

            _buffIconGO = Instantiate(prefab);
            // The icon takes the parent's layer before it is parented.
            _buffIconGO.SetLayerInChildren(_buffIconParent.gameObject.layer);
            _buffIconGO.transform.SetParent(_buffIconParent);
            _buffIconGO.transform.localPosition = _buffIconPoint.localPosition;
        }

        public void RemoveBuffIcon()
        {
            if (_buffIconGO == null)
                return;
            
            Destroy(_buffIconGO);
            // Clearing the reference lets the null check above skip a second destroy.
            _buffIconGO = null;
        }

        public void UpdateView()
        {
            UpdateBuffIconVisibility();
        }

        private void UpdateBuffIconVisibility()
        {
            bool isUnlocked = _getUnlocked?.GetIsUnlocked ?? true;
            _buffIconParent.gameObject.SetActive(isUnlocked);
        }
    }
}
