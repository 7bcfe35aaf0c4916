// Stand-in for LeanTween's tween descriptor: one running tween and the settings chained onto it (ease, delay, start value, loop, callbacks).
using System;
using UnityEngine;

public class LTDescr
{
    private static int _nextId;

    private readonly Vector3 _to;
    private readonly float _time;
    private readonly Func<Vector3> _read;
    private readonly Action<Vector3> _write;
    private Vector3 _from;
    private bool _hasFrom;
    private float _delay;
    private float _passed;
    private bool _loopClamp;
    private LeanTweenType _easeType = LeanTweenType.linear;
    private AnimationCurve _curve;
    private Action _onComplete;
    private Action<float> _onUpdate;

    internal LTDescr(GameObject target, Vector3 to, float time, Func<Vector3> read, Action<Vector3> write)
    {
        Target = target;
        _to = to;
        _time = time;
        _read = read;
        _write = write;
        uniqueId = ++_nextId;
    }

    public int uniqueId { get; }
    public int id => uniqueId;

    internal GameObject Target { get; }
    internal bool Active { get; private set; } = true;

    #region Settings

    public LTDescr setEase(LeanTweenType easeType)
    {
        _easeType = easeType;
        return this;
    }

    /// <summary>The curve is read over 0..1 of the tween's time.</summary>
    public LTDescr setEase(AnimationCurve easeCurve)
    {
        _easeType = LeanTweenType.animationCurve;
        _curve = easeCurve;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        _delay = delay;
        return this;
    }

    /// <summary>Starts from this value instead of the one the object has when the tween starts.</summary>
    public LTDescr setFrom(Vector3 from)
    {
        _from = from;
        _hasFrom = true;
        return this;
    }

    /// <summary>Repeats forever, each time from the start value; such a tween never completes and ends only by cancel.</summary>
    public LTDescr setLoopClamp()
    {
        _loopClamp = true;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        _onComplete = onComplete;
        return this;
    }

    /// <summary>Hands each step's value to the callback (for a value tween, the number it runs).</summary>
    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        _onUpdate = onUpdate;
        return this;
    }

    /// <summary>Clears the descriptor, which takes it out of the running tweens.</summary>
    public LTDescr reset()
    {
        Stop();
        return this;
    }

    #endregion

    #region Running

    internal void Stop() => Active = false;

    internal void Update(float deltaTime)
    {
        if (!Active) return;
        // A tween whose object was destroyed is dropped, as LeanTween drops one whose transform is gone.
        if (Target is object && Target == null)
        {
            Active = false;
            return;
        }
        if (_delay > 0)
        {
            _delay -= deltaTime;
            if (_delay > 0) return;
            deltaTime = -_delay;
        }
        if (!_hasFrom)
        {
            _from = _read != null ? _read() : Vector3.zero;
            _hasFrom = true;
        }
        _passed += deltaTime;
        if (_passed < _time)
        {
            Set(Vector3.LerpUnclamped(_from, _to, Ease(_passed / _time)));
            return;
        }
        Set(_to);
        if (_loopClamp)
        {
            _passed = _time > 0 ? _passed % _time : 0;
            return;
        }
        Active = false;
        _onComplete?.Invoke();
    }

    private void Set(Vector3 value)
    {
        _write?.Invoke(value);
        _onUpdate?.Invoke(value.x);
    }

    #endregion

    #region Easing

    /// <summary>LeanTween's ease curves; the loop and punch kinds (punch, easeShake, once, clamp, pingPong) run linear.</summary>
    private float Ease(float t)
    {
        const float pi = Mathf.PI, back = 1.70158f;
        switch (_easeType)
        {
            case LeanTweenType.animationCurve: return _curve != null ? _curve.Evaluate(t) : t;
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeOutQuad: return -t * (t - 2);
            case LeanTweenType.easeInOutQuad: return InOut(t, x => x * x);
            case LeanTweenType.easeInCubic: return t * t * t;
            case LeanTweenType.easeOutCubic: return Out(t, x => x * x * x);
            case LeanTweenType.easeInOutCubic: return InOut(t, x => x * x * x);
            case LeanTweenType.easeInQuart: return t * t * t * t;
            case LeanTweenType.easeOutQuart: return Out(t, x => x * x * x * x);
            case LeanTweenType.easeInOutQuart: return InOut(t, x => x * x * x * x);
            case LeanTweenType.easeInQuint: return t * t * t * t * t;
            case LeanTweenType.easeOutQuint: return Out(t, x => x * x * x * x * x);
            case LeanTweenType.easeInOutQuint: return InOut(t, x => x * x * x * x * x);
            case LeanTweenType.easeInSine: return 1 - Mathf.Cos(t * pi / 2);
            case LeanTweenType.easeOutSine: return Mathf.Sin(t * pi / 2);
            case LeanTweenType.easeInOutSine: return -0.5f * (Mathf.Cos(pi * t) - 1);
            case LeanTweenType.easeInExpo: return ExpoIn(t);
            case LeanTweenType.easeOutExpo: return Out(t, ExpoIn);
            case LeanTweenType.easeInOutExpo: return InOut(t, ExpoIn);
            case LeanTweenType.easeInCirc: return CircIn(t);
            case LeanTweenType.easeOutCirc: return Out(t, CircIn);
            case LeanTweenType.easeInOutCirc: return InOut(t, CircIn);
            case LeanTweenType.easeInBounce: return Out(t, BounceOut);
            case LeanTweenType.easeOutBounce: return BounceOut(t);
            case LeanTweenType.easeInOutBounce: return InOut(t, x => Out(x, BounceOut));
            case LeanTweenType.easeInBack: return t * t * ((back + 1) * t - back);
            case LeanTweenType.easeOutBack: return Out(t, x => x * x * ((back + 1) * x - back));
            case LeanTweenType.easeInOutBack: return InOut(t, x => x * x * ((back + 1) * x - back));
            case LeanTweenType.easeInElastic: return ElasticIn(t);
            case LeanTweenType.easeOutElastic: return Out(t, ElasticIn);
            case LeanTweenType.easeInOutElastic: return InOut(t, ElasticIn);
            case LeanTweenType.easeSpring:
                return (Mathf.Sin(t * pi * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1 - t, 2.2f) + t) * (1 + 1.2f * (1 - t));
            default: return t;
        }
    }

    private static float Out(float t, Func<float, float> easeIn) => 1 - easeIn(1 - t);

    private static float InOut(float t, Func<float, float> easeIn) => t < 0.5f ? easeIn(t * 2) / 2 : 1 - easeIn((1 - t) * 2) / 2;

    private static float ExpoIn(float t) => t <= 0 ? 0 : Mathf.Pow(2, 10 * (t - 1));

    private static float CircIn(float t) => 1 - Mathf.Sqrt(1 - t * t);

    private static float ElasticIn(float t) =>
        t <= 0 || t >= 1 ? t : -Mathf.Pow(2, 10 * (t - 1)) * Mathf.Sin((t - 1.075f) * 2 * Mathf.PI / 0.3f);

    private static float BounceOut(float t)
    {
        if (t < 1 / 2.75f) return 7.5625f * t * t;
        if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
        if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
        return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
    }

    #endregion
}
