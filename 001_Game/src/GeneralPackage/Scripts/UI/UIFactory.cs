/*
 * Singleton that builds ad-related UI from inspector-set prefabs. It makes rewarded-video buttons
 * that follow a world point or sit under fixed parents, and fake interstitial and rewarded-video
 * windows under a window holder. The holder's children form a window stack that CurrentWindow
 * reads back. Window creation checks the holder first; if the holder is missing, it calls Init and
 * returns null.
 */
using GeneralPackage.Scripts.Ads.UI;
using GeneralPackage.Scripts.Common.Singleton;
using GeneralPackage.Scripts.Inventory;
using MapManagerPackage.Scripts.Conditions;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GeneralPackage.Scripts.UI
{ 
    public class UIFactory : Singleton<UIFactory>
    { 
        [SerializeField] private Transform _holderWindows;
        [SerializeField] private FakeInterstitialUI _fakeInterstitialWindowPrefab;
        [SerializeField] private FakeRewardedVideoUI _fakeRewardedVideoWindowPrefab;

        [SerializeField] private GameObject _RVButtonPrefab;
        
        [SerializeField] private RVButton _adsBuffButtonPrefab;
        [SerializeField] private Transform _parentAdsBuffButton;
        
        [SerializeField] private RVButton _adsChestButtonPrefab;
        [SerializeField] private Transform _parentAdsChestButton;
        
        public void Init()
        {
            // Only passes false to EnsureOneCopy from the Singleton base. CheckHolder also calls
            // this when the holder is missing.
            EnsureOneCopy(false);
        }      

        /// <summary>
        /// The window on top of the window holder (its last active child), or null when none is
        /// open.
        /// </summary>
        public MonoBehaviour CurrentWindow
        {
            get
            {
                if (_holderWindows == null)
                {
                    return null;
                }

                // Scans from the last child back to the first, so the latest active child wins.
                // For example, with children A (active) and B (inactive), the result is A's first
                // MonoBehaviour.
                for (var i = _holderWindows.childCount - 1; i >= 0; i--)
                {
                    var child = _holderWindows.GetChild(i);
                    if (child.gameObject.activeSelf)
                    {
                        return child.GetComponent<MonoBehaviour>();
                    }
                }

                return null;
            }
        }      
        
        public RVButton CreateAdsButton(Transform followPoint, out GameObject canvas)
        {
            // Instantiated without a parent. The root object goes out through canvas, and the
            // RVButton on it is bound to followPoint before it is returned.
            var buttonObject = Instantiate(_RVButtonPrefab);
            canvas = buttonObject;
            var component = buttonObject.GetComponent<RVButton>();
            component.Init(followPoint);
            return component;
        }
        
        public RVButton CreateAdsBuffButton()
        {
            var rvButton = Instantiate(_adsBuffButtonPrefab, _parentAdsBuffButton);
            return rvButton;
        }
        
        public RVButton CreateAdsChestButton()
        {
            var rvButton = Instantiate(_adsChestButtonPrefab, _parentAdsChestButton);
            return rvButton;
        }

        public FakeInterstitialUI CreateFakeInterstitialWindow()
        {
            if (!CheckHolder())
                return null;
            return Instantiate(_fakeInterstitialWindowPrefab, _holderWindows);
        }
        
        public FakeRewardedVideoUI CreateFakeRewardedVideoWindow()
        {
            if (!CheckHolder())
                return null;
            return Instantiate(_fakeRewardedVideoWindowPrefab, _holderWindows);
        }

        /// <summary>
        /// Returns false after calling Init when the holder is missing. The create methods then
        /// return null, so callers must check their result.
        /// </summary>
        private bool CheckHolder()
        {
            if (_holderWindows == null)
            {
                Init();
                return false;
            }
            return true;
        }
    }

}
