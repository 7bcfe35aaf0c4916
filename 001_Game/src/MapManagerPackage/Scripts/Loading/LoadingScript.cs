/*
 * Runs the loading scene's startup. Work that needs no consent runs first. Then either the consent
 * window is shown, or the map load is queued for the next frame through MapSwitchManager. Static
 * flags let each stage run at most once per run of the player, even if the scene opens again.
 * Consent is asked when it was never accepted and IPUtils reports a consent country or no country.
 */
using System.Collections;
using System.Collections.Generic;
using GeneralPackage;
using GeneralPackage.Scripts.Common;
using MapManagerPackage.Scripts.Common;
using MapManagerPackage.Scripts;
using UnityEngine;

namespace MapManagerPackage.Scripts.Loading
{
    public class LoadingScript : MonoBehaviour
    {
        [SerializeField] GDPRWindowUI GdprWindowUi;
        /// <summary>
        /// These flags are static and reset only in ClearSession, so they outlive scene reloads.
        /// </summary>
        static bool InitBeforeGDPRAlreadyComplete;
        static bool InitAfterGDPRAlreadyComplete;

        /// <summary>
        /// A new start of the player begins a new session.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
        static void ClearSession()
        {
            InitBeforeGDPRAlreadyComplete = false;
            InitAfterGDPRAlreadyComplete = false;
        }

        IEnumerator Start()
        {
            Init();
            yield break;
        }

        bool IsNeedShowGDPR()
        {
            // The saved acceptance is checked first, so IsGDPRCountry is not called once consent
            // is stored.
            return !SaveManager.GameState.GeneralState.IsGDPRAccepted && IPUtils.IsGDPRCountry();
        }

        void ShowGdpr()
        {
            GdprWindowUi.gameObject.SetActive(true);
            // The callback saves the acceptance before it goes on, so the next start skips the
            // window.
            GdprWindowUi.Init(() =>
            {
                SaveManager.GameState.GeneralState.IsGDPRAccepted = true;
                SaveManager.Save();
                InitAfterGDPR();
            });
        }

        void Init()
        {
            InitBeforeGDPR();

            if (IsNeedShowGDPR())
                ShowGdpr();
            else
                InitAfterGDPR();
        }

        /// <summary>
        /// What needs no consent: the play-time statistics.
        /// </summary>
        void InitBeforeGDPR()
        {
            if (InitBeforeGDPRAlreadyComplete)
                return;

            InitBeforeGDPRAlreadyComplete = true;
            StatisticController.Activate();
        }

        void InitAfterGDPR()
        {
            if (InitAfterGDPRAlreadyComplete)
                return;

            InitAfterGDPRAlreadyComplete = true;
            StartCoroutine(InitAfterGDPRCoroutine());
        }

        IEnumerator InitAfterGDPRCoroutine()
        {
            // Waits one frame before MapSwitchManager loads the saved map scene.
            yield return null;
            Proceed();
        }

        void Proceed()
        {
            MapSwitchManager.Load();
        }
    }
}
