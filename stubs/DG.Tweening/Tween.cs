// Stand-in for DOTween: a tween runs with the frame loop (by Time.deltaTime), sets its end value when its time is up and then calls OnComplete.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        private readonly object _target;
        private readonly float _duration;
        private readonly Func<Action<float>> _startup;
        private Action<float> _apply;
        private float _elapsed;
        internal AnimationCurve _easeCurve;
        internal TweenCallback _onComplete;

        /// <summary>startup reads the start value when the tween first runs and gives back what sets the value for an eased 0..1 factor.</summary>
        internal Tween(object target, float duration, Func<Action<float>> startup)
        {
            _target = target;
            _duration = duration;
            _startup = startup;
            DOTweenComponent.Add(this);
        }

        internal object Target => _target;
        internal bool Active { get; private set; } = true;

        internal void Update(float deltaTime)
        {
            if (!Active) return;
            // Like DOTween's safe mode: a tween whose target was destroyed is killed.
            if (_target is UnityEngine.Object o && o == null)
            {
                Active = false;
                return;
            }
            _apply ??= _startup();
            _elapsed += deltaTime;
            if (_elapsed < _duration) _apply(Ease(_elapsed / _duration));
            else Complete();
        }

        internal void Complete()
        {
            if (!Active) return;
            _apply ??= _startup();
            _apply(1);
            Active = false;
            _onComplete?.Invoke();
        }

        internal void Kill() => Active = false;

        /// <summary>An ease curve is stretched over the tween's time; without one the ease is DOTween's default, OutQuad.</summary>
        private float Ease(float t)
        {
            if (_easeCurve == null || _easeCurve.length == 0) return -t * (t - 2);
            var curveLength = _easeCurve.keys[_easeCurve.length - 1].time;
            return _easeCurve.Evaluate(t * curveLength);
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(object target, float duration, Func<Action<float>> startup) : base(target, duration, startup) { }
    }
}
