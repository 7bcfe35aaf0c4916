using System;
using GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts;
using GeneralPackage.Scripts.Inventory;
using UnityEngine;

namespace GeneralPackage.Scripts.Common
{
    /// <summary>
    /// Waits a span of seconds and then runs OnComplete. Driven either by the deltas its owner
    /// passes in, or by Time.time against an end time (OnUpdate, GetProgressByTime). Every
    /// constructor with a span starts the wait at once; the empty one starts finished.
    /// </summary>
    public class WaitTimeLogic : IGetProgress
    {
        private float _timeToWait;
        private float _time;
        private float _endTime;
        private bool _isRunning;
        private bool _ignoreTimeScale;
        private bool _isProgressPaid;
        private Func<bool>[] _clearConditions;

        public Action OnComplete { get; set; }

        public bool IsDuringWait => _isRunning;
        public bool IsWaited => _time >= _timeToWait;

        /// <summary>
        /// The span a restart waits; lowering it brings the next completion forward.
        /// </summary>
        public float StartSecondsBeforeTrigger
        {
            get => _timeToWait;
            set => _timeToWait = value;
        }

        private float CurrentTime => _ignoreTimeScale ? Time.unscaledTime : Time.time;

        public WaitTimeLogic()
        {
        }

        public WaitTimeLogic(float timeToWait)
        {
            _timeToWait = timeToWait;
            Begin(timeToWait);
        }

        public WaitTimeLogic(float timeToWait, Action onComplete)
        {
            _timeToWait = timeToWait;
            OnComplete = onComplete;
            Begin(timeToWait);
        }

        /// <summary>
        /// The first completion comes at endTime on the Time.time clock; each later one
        /// timeToWait after the previous (see OnUpdate).
        /// </summary>
        public WaitTimeLogic(float timeToWait, float endTime, Action onComplete)
        {
            _timeToWait = timeToWait;
            OnComplete = onComplete;
            Begin(endTime - CurrentTime);
        }

        /// <summary>
        /// With ignoreTimeScale the wait counts unscaled time, so a paused game keeps it going.
        /// </summary>
        public WaitTimeLogic(float timeToWait, bool ignoreTimeScale)
        {
            _timeToWait = timeToWait;
            _ignoreTimeScale = ignoreTimeScale;
            Begin(timeToWait);
        }

        public WaitTimeLogic AddAction(Action action)
        {
            OnComplete += action;
            return this;
        }

        public void SetIgnoreTimeScale(bool ignoreTimeScale)
        {
            _ignoreTimeScale = ignoreTimeScale;
        }

        #region Start and stop

        /// <summary>
        /// Starts a wait of timeToWait; while it runs, any clear condition that turns true stops it
        /// (checked in TryDecrementTime).
        /// </summary>
        public void Start(float timeToWait, params Func<bool>[] clearConditions)
        {
            _timeToWait = timeToWait;
            _clearConditions = clearConditions;
            Begin(timeToWait);
        }

        /// <summary>
        /// Resumes a saved remaining time when there is one (capped at the full span); a spent or
        /// missing one waits the full span.
        /// </summary>
        public void StartTimer(float timeToWait, float timeLeft)
        {
            _timeToWait = timeToWait;
            Begin(timeLeft > 0 ? Mathf.Min(timeLeft, timeToWait) : timeToWait);
        }

        public void Restart()
        {
            Begin(_timeToWait);
        }

        public void Restart(Action onComplete, float timeToWait)
        {
            OnComplete = onComplete;
            _timeToWait = timeToWait;
            Begin(timeToWait);
        }

        /// <summary>
        /// Runs the wait again with timeLeft seconds to go.
        /// </summary>
        public void SetProgress(float timeLeft)
        {
            Begin(timeLeft);
        }

        /// <summary>
        /// Leaves no time to wait; the completion comes with the next update.
        /// </summary>
        public void SetTimeToZero()
        {
            _time = _timeToWait;
            _endTime = CurrentTime;
        }

        /// <summary>
        /// Completes a running wait at once; does nothing when none is running.
        /// </summary>
        public void Skip()
        {
            if (!_isRunning)
                return;

            Complete();
        }

        public void Stop()
        {
            _isRunning = false;
        }

        #endregion

        #region Updates by delta

        /// <summary>
        /// Returns true on the update that completes the wait.
        /// </summary>
        public bool DoUpdate(float deltaTime) => Advance(deltaTime);

        /// <summary>
        /// Advances by the frame's delta time; true on the frame that completes the wait.
        /// </summary>
        public bool TryUpdate() => Advance(Time.deltaTime);

        /// <summary>
        /// True when no wait is running after this update: finished, stopped by a clear condition,
        /// or never started.
        /// </summary>
        public bool TryDecrementTime(float deltaTime)
        {
            if (_isRunning && _clearConditions != null)
            {
                foreach (Func<bool> clearCondition in _clearConditions)
                {
                    if (clearCondition())
                    {
                        Stop();
                        break;
                    }
                }
            }

            Advance(deltaTime);
            return !_isRunning;
        }

        /// <summary>
        /// Repeats: each time the span passes, OnComplete runs and the next wait starts, carrying
        /// the overshoot.
        /// </summary>
        public bool TryDoAction(float deltaTime)
        {
            if (!_isRunning)
                return false;

            _time += GetStep(deltaTime);

            if (_time < _timeToWait)
                return false;

            _time -= _timeToWait;
            OnComplete?.Invoke();
            return true;
        }

        /// <summary>
        /// Advances the wait; once it is over, pays cost from the inventory and returns true, once
        /// until the wait starts again. A forced step pays nothing; without enough items the
        /// finished wait keeps asking.
        /// </summary>
        public bool TryProgress(float deltaTime, ItemInstance cost, bool isForce)
        {
            Advance(deltaTime);

            if (_isRunning || _isProgressPaid)
                return false;

            if (isForce)
                return _isProgressPaid = true;

            if (!InventoryManager.HasEnough(cost))
                return false;

            InventoryManager.Withdraw(cost);
            return _isProgressPaid = true;
        }

        #endregion

        #region Updates by clock

        /// <summary>
        /// Repeats on the Time.time clock: once the end time is reached OnComplete runs and the
        /// end moves one span on, e.g. a span of 2 ending at 12 next ends at 14.
        /// </summary>
        public void OnUpdate()
        {
            if (!_isRunning || CurrentTime < _endTime)
                return;

            _endTime += _timeToWait;
            OnComplete?.Invoke();
        }

        /// <summary>
        /// Share of the span passed at the given Time.time value, from 0 to 1.
        /// </summary>
        public float GetNormalizedTime(float time)
        {
            if (_timeToWait <= 0)
                return 1f;

            return Mathf.Clamp01(1f - (_endTime - time) / _timeToWait);
        }

        /// <summary>
        /// Share of the span passed by the clock since the wait started, from 0 to 1.
        /// </summary>
        public float GetProgressByTime() => GetNormalizedTime(CurrentTime);

        #endregion

        /// <summary>
        /// Share of the span counted by the updates, from 0 to 1.
        /// </summary>
        public float GetProgress()
        {
            if (_timeToWait <= 0)
                return 1f;

            return Mathf.Clamp01(_time / _timeToWait);
        }

        public float GetPercentProgress() => GetProgress() * 100f;

        private void Begin(float timeLeft)
        {
            _isProgressPaid = false;
            _time = _timeToWait - timeLeft;
            _endTime = CurrentTime + timeLeft;
            _isRunning = true;
        }

        private bool Advance(float deltaTime)
        {
            if (!_isRunning)
                return false;

            _time += GetStep(deltaTime);

            if (_time < _timeToWait)
                return false;

            Complete();
            return true;
        }

        /// <summary>
        /// OnComplete runs after the wait is marked over, so it may start the next one.
        /// </summary>
        private void Complete()
        {
            _time = _timeToWait;
            _isRunning = false;
            OnComplete?.Invoke();
        }

        private float GetStep(float deltaTime) => _ignoreTimeScale ? Time.unscaledDeltaTime : deltaTime;
    }
}
