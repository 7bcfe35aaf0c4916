/*
 * Sets animator triggers and starts the coroutine that the matching trigger data supplies for each
 * one. Init must provide the animator and the data first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Scripts.Clone
{
    public partial class TriggerAnimatorHolder : IAnimatorHolder
    {
        private Animator _animator;
        private List<TriggerAnimationData> _datas;

        public void Init(Animator animator, List<TriggerAnimationData> datas)
        {
            _animator = animator;
            _datas = datas;
        }

        public void SetTrigger(string name)
        {
            _animator.SetTrigger(name);

            // The first data entry whose trigger name matches supplies the coroutine.
            var data = _datas.Find(d => d.TriggerName == name);
            
            StartCoroutine(data.OnTriggerFinished(_animator));
        }

        public Animator GetAnimator()
        {
            return _animator;
        }
    }
}
