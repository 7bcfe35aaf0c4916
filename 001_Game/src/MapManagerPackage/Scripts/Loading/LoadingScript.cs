using System.Collections;
using System.Collections.Generic;
using GeneralPackage.Scripts.Common;
using MapManagerPackage.Scripts.Common;
using UnityEngine;

namespace MapManagerPackage.Scripts.Loading
{
    public class LoadingScript : MonoBehaviour
    {
        [SerializeField] GDPRWindowUI GdprWindowUi;
        /// <summary>
        /// Static, so these survive reloading the loading scene and stop each init step from
        /// running twice in one session.
        /// </summary>
        static bool InitBeforeGDPRAlreadyComplete;
        static bool InitAfterGDPRAlreadyComplete;

        IEnumerator Start()
        {
            yield break;
        }

        bool IsNeedShowGDPR()
        {
            return false;
        }

        void ShowGdpr()
        {
        }

        void Init()
        {
        }

        void InitBeforeGDPR()
        {
        }

        void InitAfterGDPR()
        {
        }

        IEnumerator InitAfterGDPRCoroutine()
        {
            yield break;
        }

        void Proceed()
        {
        }
    }
}
