/*
 * Fades the Light on the same object from its starting intensity toward zero over life seconds. It
 * can also destroy the object once the light reaches zero.
 */
using UnityEngine;

namespace EpicToonFX
{
    public class ETFXLightFade : MonoBehaviour
    {
        [Header("Seconds to dim the light")] public float life;
        public bool killAfterLife;

        private Light li;
        private float initIntensity;

        private void Start()
        {
            li = GetComponent<Light>();
            if (li == null)
                Debug.LogWarning("Missing light component for fade script");
            else
                initIntensity = li.intensity;
        }


        private void Update()
        {
            if (li == null)
                return;

            // A starting intensity of 4 with a life of 2 loses 2 per second and reaches 0 after 2
            // seconds.
            li.intensity -= Time.deltaTime * (initIntensity / life);

            if (killAfterLife && li.intensity <= 0)
                Destroy(gameObject);
        }
    }
}
