/*
 * Plays a list of GunMorpher steps one after another. Each GunMorpherData starts its morpher's
 * fire or gather morph, then waits for its delay (fire) or for time times the absolute size
 * (gather) before the next step starts. The morphs themselves run on without being waited for.
 * Play adds a callback for when the steps are done and pads the run out to a set length.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GeneralPackage.Scripts.Common
{
    public partial class GunMorpherSequence : MonoBehaviour
    {
        public List<GunMorpherData> Datas;
        
        private void Update()
        {
        }

        public void StartMorphFire()
        {
            StartCoroutine(MorphFireSequence());
        }

        public void StartMorphGather()
        {
            StartCoroutine(MorphGatherSequence());
        }

        private IEnumerator MorphFireSequence()
        {
            yield return StartCoroutine(MorphSequence(Datas, x => x.MorphFire()));
        }
        
        private IEnumerator MorphGatherSequence()
        {
            yield return StartCoroutine(MorphSequence(Datas, x => x.MorphGather()));
        }

        /// <summary>
        /// Plays the fire sequence over time seconds: onEnd runs once the steps are done, and the
        /// rest of the time is waited out.
        /// </summary>
        public Coroutine Play(float time, Action onEnd)
        {
            return StartCoroutine(PlaySequence(time, onEnd));
        }

        /// <summary>
        /// A wait of the given seconds for a caller's coroutine to yield.
        /// </summary>
        public WaitForSeconds SkipTime(float time)
        {
            return new WaitForSeconds(time);
        }

        private IEnumerator PlaySequence(float time, Action onEnd)
        {
            float startTime = Time.time;

            yield return StartCoroutine(MorphFireSequence());
            onEnd?.Invoke();

            // If time is 3 and the steps took 1.2 seconds, 1.8 seconds are waited; if they took
            // longer, there is no wait.
            float timeLeft = time - (Time.time - startTime);

            if (timeLeft > 0)
                yield return new WaitForSeconds(timeLeft);
        }

        /// <summary>
        /// Runs the step of each data in list order, each after the previous one has finished.
        /// </summary>
        private IEnumerator MorphSequence(List<GunMorpherData> datas, Func<GunMorpherData, IEnumerator> step)
        {
            foreach (GunMorpherData data in datas)
                yield return StartCoroutine(step(data));
        }

        public float GetSequenceTime()
        {
            // For two steps with time 2 and sizes 0.5 and -1, this is 3 + 4 = 7 seconds.
            var totalTime = Datas.Sum(data => data.FireTime);
            return totalTime;
        }

        [System.Serializable]
        public class GunMorpherData
        {
            [SerializeField] private GunMorpher GunMorpher;

            [Range(-1, 1)] 
            [SerializeField] private float size;
            [SerializeField] private float time;
            [SerializeField] private float delay;

            public float FireTime => ((1.0f + Mathf.Abs(size)) * time);
            
            public IEnumerator MorphFire()
            {
                // Started on the GunMorpher component, so the coroutine belongs to that object and
                // is not waited for here.
                GunMorpher.StartCoroutine(
                    GunMorpher.MorphFire());
                yield return new WaitForSeconds(delay);
            }
            
            public IEnumerator MorphGather()
            {
                GunMorpher.StartCoroutine(
                    GunMorpher.MorphGather());

                // This step's size and time only set this wait; the GunMorpher uses its own
                // serialized size and time.
                yield return new WaitForSeconds(time * Mathf.Abs(size));
            }
        }
    }
}
