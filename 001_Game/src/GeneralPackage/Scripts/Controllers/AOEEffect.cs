using System.Collections;
using GeneralPackage.Scripts.Common.Singleton;
using UnityEngine;

namespace GeneralPackage.Scripts.Controllers
{
    /// <summary>
    /// Plays area attack visuals around the object it sits on, sized to the reach of the hit.
    /// </summary>
    public class AOEEffect : Singleton<AOEEffect>
    {
        /// <summary>
        /// After the delay, a new instance of the effect plays here, scaled so its diameter is twice
        /// the radius.
        /// </summary>
        public void StartEffectAfter(float delay, float radius, CustomEffect effect)
        {
            StartCoroutine(PlayAfter(delay, radius, effect));
        }

        private IEnumerator PlayAfter(float delay, float radius, CustomEffect effect)
        {
            yield return new WaitForSeconds(delay);

            var instance = Instantiate(effect, transform);
            instance.transform.localScale = Vector3.one * radius * 2;
            instance.Play(transform.position);
        }
    }
}
