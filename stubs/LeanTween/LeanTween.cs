// Stand-in for LeanTween: tweens run with the frame loop on a hidden DontDestroyOnLoad "~LeanTween" object, set their end value when done and call their completion callback.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeanTween : MonoBehaviour
{
    private static LeanTween _instance;
    private static readonly List<LTDescr> _tweens = new List<LTDescr>();

    #region Tweens

    /// <summary>Moves the object's world position.</summary>
    public static LTDescr move(GameObject gameObject, Vector3 to, float time) =>
        Push(gameObject, to, time, () => gameObject.transform.position, v => gameObject.transform.position = v);

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) =>
        Push(gameObject, to, time, () => gameObject.transform.localPosition, v => gameObject.transform.localPosition = v);

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) =>
        Push(gameObject, to, time, () => gameObject.transform.localScale, v => gameObject.transform.localScale = v);

    /// <summary>Runs a number from one value to another, handing each step to the callback; the tween belongs to the object.</summary>
    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time) =>
        ValueTween(gameObject, from, to, time).setOnUpdate(callOnUpdate);

    /// <summary>Runs a number on its own; its steps go to setOnUpdate.</summary>
    public static LTDescr value(float from, float to, float time) => ValueTween(null, from, to, time);

    private static LTDescr ValueTween(GameObject gameObject, float from, float to, float time) =>
        Push(gameObject, new Vector3(to, 0, 0), time, null, null).setFrom(new Vector3(from, 0, 0));

    #endregion

    #region Cancel

    public static void cancel(int uniqueId)
    {
        foreach (var tween in _tweens)
            if (tween.uniqueId == uniqueId) tween.Stop();
    }

    public static void cancel(GameObject gameObject)
    {
        foreach (var tween in _tweens)
            if (tween.Target is object && tween.Target == gameObject) tween.Stop();
    }

    #endregion

    #region Runner

    /// <summary>Makes the runner on first use, and again once Host.Reset has destroyed it (dropping the old world's tweens).</summary>
    private static LTDescr Push(GameObject target, Vector3 to, float time, Func<Vector3> read, Action<Vector3> write)
    {
        if (_instance == null)
        {
            if (!(_instance is null)) _tweens.Clear();
            var go = new GameObject("~LeanTween");
            DontDestroyOnLoad(go);
            _instance = go.AddComponent<LeanTween>();
        }
        var tween = new LTDescr(target, to, time, read, write);
        _tweens.Add(tween);
        return tween;
    }

    private void Update()
    {
        foreach (var tween in _tweens.ToArray()) tween.Update(Time.deltaTime);
        _tweens.RemoveAll(t => !t.Active);
    }

    #endregion
}
