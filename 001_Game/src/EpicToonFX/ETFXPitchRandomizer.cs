/*
 * Sets the AudioSource pitch once at start to 1 plus a random offset within randomPercent percent,
 * so a randomPercent of 10 gives 0.9 to 1.1.
 */
using UnityEngine;

namespace EpicToonFX
{
    public class ETFXPitchRandomizer : MonoBehaviour
    {
        public float randomPercent;

        private void Start()
        {
            AudioSource source = GetComponent<AudioSource>();
            if (source != null)
            {
                float randomPitch = 1.0f + Random.Range(-randomPercent / 100, randomPercent / 100);
                source.pitch = randomPitch;
            }
        }
    }
}
