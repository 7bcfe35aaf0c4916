/*
 * Runs one clone spawner: a countdown advanced by frame time and gated by a caller-supplied check,
 * which starts a spawn effect and creates the clone when it completes. Init stores the data and
 * callbacks, builds the countdown from the data's spawn interval and subscribes Unlock to the
 * unlock condition; nothing advances until that condition fires. Each DoUpdate then calls
 * TryUpdateStartSpawn, which asks the gate and lets WaitTimeLogic progress with the spawn cost. On
 * completion, StartSpawn applies the count rules before a coroutine plays the effect, calls Spawn
 * and restarts the countdown. TryForceStartSpawn follows the same path through the forced gate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Scripts.Buffs;
using Game.Scripts.Clone;
using GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Coroutine_;
using GeneralPackage.Scripts.Inventory;
using MapManagerPackage.Scripts.Conditions;

namespace GeneralPackage.Buildings.Main.Scripts
{
    public class SpawnCloneLogic
    {
        public IGetProgress GetSpawnTimeProgress => _spawnTimeLogic;
        public bool IsInit => _isInit;
        /// <summary>
        /// True while the gate allows spawning and no spawn has just been started; StartSpawn
        /// clears it, and the next update that passes the gate sets it again.
        /// </summary>
        public bool IsDuringSpawn => _isDuringSpawn;
        public bool IsUnlocked => _isUnlocked;
        public SpawnCloneData Data => _data;
        
        private ConditionSubscriber _unlockSpawnSubscriber;
        private WaitTimeLogic _spawnTimeLogic;
        private GunMorpherSequence _spawnEffectSequence;
        
        /// <summary>
        /// Set by the first started spawn; it feeds both the one-spawn rule and the count limit.
        /// </summary>
        private bool _wasAnySpawn;
        private CloneBuffAsset _buffAsset;
        private SpawnCloneData _data;

        private Func<bool> _canStartSpawnFunc;
        private Func<bool> _canStartForceSpawnFunc;
        private Action _onStartSpawn;
        private Action _onSpawned;
        private bool _ignoreLimit;

        private bool _isUnlocked;
        private bool _isDuringSpawn;
        private int _maxSpawnCount;

        private bool _isInit;

        public void Init(SpawnCloneData data, ConditionData unlockSpawnConditionData, GunMorpherSequence spawnEffectSequence,
            Func<bool> canStartSpawnFunc, Func<bool> canStartForceSpawnFunc, Action onStartSpawn,
            Action onSpawned, bool ignoreLimit, int maxSpawnCount)
        {
            _data = data;
            _spawnEffectSequence = spawnEffectSequence;
            _canStartSpawnFunc = canStartSpawnFunc;
            _canStartForceSpawnFunc = canStartForceSpawnFunc;
            _onStartSpawn = onStartSpawn;
            _onSpawned = onSpawned;
            _ignoreLimit = ignoreLimit;
            _maxSpawnCount = maxSpawnCount;
            // The countdown between spawns waits the data's spawn interval.
            _spawnTimeLogic = new WaitTimeLogic { StartSecondsBeforeTrigger = data.SpawnInterval };
            _isInit = true;

            // Drops any earlier subscription, so a second Init does not leave an old condition
            // able to call Unlock.
            _unlockSpawnSubscriber?.Clear();

            _unlockSpawnSubscriber = unlockSpawnConditionData.CreateConditionSubscriber();

            _unlockSpawnSubscriber.AddAction(Unlock);
            _unlockSpawnSubscriber.Subscribe();
        }

        /// <summary>
        /// A logic for clones of cloneTargetType that may start only while every source in
        /// getUnlockedList is unlocked; it stays locked until Init binds its unlock condition.
        /// </summary>
        public static SpawnCloneLogic Create(CloneTargetType cloneTargetType, List<IGetUnlocked> getUnlockedList)
        {
            var logic = new SpawnCloneLogic
            {
                _data = new EnemySpawnCloneData { CloneTargetType = cloneTargetType },
                _spawnTimeLogic = new WaitTimeLogic(),
            };
            // Forced and regular spawns share one gate: every listed source must report unlocked,
            // and an empty list passes.
            logic._canStartSpawnFunc = logic._canStartForceSpawnFunc = () => getUnlockedList.TrueForAll(i => i.GetIsUnlocked);
            return logic;
        }

        private void Unlock()
        {
            // Unlocked for good: later condition updates no longer restart the countdown.
            _unlockSpawnSubscriber?.Clear();
            RestartSpawnLogic();
            // Set at once, so IsDuringSpawn reads true before the first update.
            _isDuringSpawn = true;
            _isUnlocked = true;
        }

        public void DoUpdate(float deltaTime)
        {
            TryUpdateStartSpawn(deltaTime);
        }

        public void TryForceStartSpawn()
        {
            if (_buffAsset == null)
                return;

            // Passes the buff's SpawnInterval as elapsed time with the force flag set; without a
            // buff, nothing happens.
            TryUpdateStartSpawn(_buffAsset.SpawnInterval, true);
        }

        private void TryUpdateStartSpawn(float deltaTime, bool isForce = false)
        {
            if (!_isUnlocked)
                return;

            var canStart = isForce ? _canStartForceSpawnFunc() : _canStartSpawnFunc();
            if (!canStart)
            {
                // A closed gate marks no spawn in progress, which CanShowAdsButton in the building
                // reads.
                _isDuringSpawn = false;
                return;
            }

            _isDuringSpawn = true;

            if (!_spawnTimeLogic.TryProgress(deltaTime, Data.SpawnCost, isForce))
                return;

            StartSpawn(isForce);
        }

        private void StartSpawn(bool isForce)
        {
            // Worked cases: without _ignoreLimit only the first spawn passes. With it, max 3 and
            // SpawnedCount 3 refuse a timed spawn, but a forced one still passes.
            var condition = !LimitByMaxCount();
            
            if (!_ignoreLimit)
            {
                condition &= !_wasAnySpawn;
            }
            else
            {
                condition |= isForce;
            }

            if (!condition)
            {
                // A refused spawn keeps the paid items spent and starts a new countdown rather
                // than retrying.
                RestartSpawnLogic();

                return;
            }

            CoroutineController.Start(StartSpawnCoroutine());

            // Cleared right after the coroutine starts, and _wasAnySpawn is set here, before the
            // clone exists.
            _isDuringSpawn = false;
            _wasAnySpawn = true;
        }

        private IEnumerator StartSpawnCoroutine()
        {
            // Effect length is the buff's SpawnDuration if a buff is set, otherwise the data's
            // spawn interval.
            var spawnTime = _buffAsset == null ? _data.SpawnInterval : _buffAsset.SpawnDuration;
            _onStartSpawn?.Invoke();

            // The sequence calls Spawn during its play; the countdown restarts only after the
            // sequence finishes.
            yield return _spawnEffectSequence.Play(spawnTime, Spawn);

            RestartSpawnLogic();
        }

        private void Spawn()
        {
            // The factory gives the clone the buff, if one is set.
            CloneFactory.CreateClone(_data, _buffAsset);

            _onSpawned?.Invoke();
        }

        private bool LimitByMaxCount()
        {
            // Never limits before a first spawn, whatever SpawnedCount holds.
            return _wasAnySpawn && _data.SpawnedCount >= _maxSpawnCount;
        }

        private void RestartSpawnLogic()
        {
            _spawnTimeLogic.Restart();
        }

        public void SetBuffAsset(CloneBuffAsset cloneBuffAsset)
        {
            _buffAsset = cloneBuffAsset;
        }

        public void Clear()
        {
            // Only the countdown and buff reset; the unlock state and spawn history stay.
            _spawnTimeLogic.Restart();
            _buffAsset = null;
        }
    }
}
