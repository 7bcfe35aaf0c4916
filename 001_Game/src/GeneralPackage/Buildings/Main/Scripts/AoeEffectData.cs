using System;
using Game.Scripts.ArenaEvent;
using Game.Scripts.Clone;
using GeneralPackage.Scripts.Controllers;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Timing settings for an area effect; the fields here hold the delay, the repeat interval and
    /// how many times it repeats.
    /// </summary>
    [Serializable]
    public class AoeEffectData : CustomEffectData
    {
        public float Delay;
        public float RepeatTime;
        public int RepeatCount;

        private CustomEffect _shownEffect;

        /// <summary>
        /// How long a shown effect stays: the first delay, then its repeats one interval apart.
        /// </summary>
        public float Duration => Delay + RepeatTime * RepeatCount;

        /// <summary>
        /// Plays the effect at its spawn point; the same instance is reused on the next show.
        /// </summary>
        public void Show()
        {
            if (_shownEffect == null)
            {
                _shownEffect = GetCustomEffect(true);
            }
            else
            {
                _shownEffect.gameObject.SetActive(true);
            }

            _shownEffect.transform.localScale = Scale;
            _shownEffect.Play(SpawnPoint.position + Offset);
        }

        public void Hide()
        {
            _shownEffect.Stop();
    }
}
}
