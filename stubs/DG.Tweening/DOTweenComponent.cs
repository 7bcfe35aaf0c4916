// Stand-in for DOTween's hidden runner: a MonoBehaviour on a DontDestroyOnLoad object that advances every running tween each frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal class DOTweenComponent : MonoBehaviour
    {
        private static DOTweenComponent _instance;
        internal static readonly List<Tween> Tweens = new List<Tween>();

        /// <summary>Makes the runner on first use, and again once Host.Reset has destroyed it (dropping the old world's tweens).</summary>
        internal static void Add(Tween tween)
        {
            if (_instance == null)
            {
                if (!(_instance is null)) Tweens.Clear();
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<DOTweenComponent>();
            }
            Tweens.Add(tween);
        }

        private void Update()
        {
            foreach (var tween in Tweens.ToArray()) tween.Update(Time.deltaTime);
            Tweens.RemoveAll(t => !t.Active);
        }
    }
}
