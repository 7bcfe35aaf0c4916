// Stand-in for the Unity engine's coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private object _waiting;
        private int _yieldFrame;
        private float _resumeAt;
        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Routine;
        internal bool Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            Routine = routine;
            _stack.Push(routine);
        }

        private bool Ready => _waiting switch
        {
            null => Time.frameCount > _yieldFrame,
            WaitForSeconds _ => Time.time >= _resumeAt - 1e-5f,
            WaitForSecondsRealtime _ => Time.realtimeSinceStartup >= _resumeAt - 1e-5f,
            CustomYieldInstruction c => !c.keepWaiting,
            Coroutine c => c.Done,
            AsyncOperation op => op.isDone,
            _ => Time.frameCount > _yieldFrame
        };

        internal void Resume()
        {
            if (Done) return;
            if (Owner._destroyed || !Owner.gameObject.activeInHierarchy) { Done = true; return; }
            if (!_started) _started = true;
            else if (!Ready) return;
            while (!Done)
            {
                var top = _stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Done = true;
                    return;
                }
                if (!moved)
                {
                    _stack.Pop();
                    if (_stack.Count == 0) Done = true;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }
                _waiting = top.Current;
                _yieldFrame = Time.frameCount;
                if (_waiting is WaitForSeconds w) _resumeAt = Time.time + w.Seconds;
                if (_waiting is WaitForSecondsRealtime r) _resumeAt = Time.realtimeSinceStartup + r.waitTime;
                if (!(_waiting is Coroutine || _waiting is CustomYieldInstruction) || !Ready) return;
            }
        }

        private bool _started;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) => Seconds = seconds;
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) => waitTime = time;
        public override bool keepWaiting => false;
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;
        public WaitUntil(Func<bool> predicate) => _predicate = predicate;
        public override bool keepWaiting => !_predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;
        public WaitWhile(Func<bool> predicate) => _predicate = predicate;
        public override bool keepWaiting => _predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress => isDone ? 1 : 0;
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed;
        internal void Complete()
        {
            isDone = true;
            completed?.Invoke(this);
        }
    }
}
