using Game.Scripts.Buffs;
using Game.Scripts.Quests;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.Coroutine_;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Scripts.Clone
{
    /// <summary>
    /// Chooses enemy spawn data, moving to the next entry on every tenth level.
    /// It spawns up to the holder's max count, the first after its first spawn time.
    /// </summary>
    public class CurrentEnemySpawnLogic
    {
        private EnemySpawnData _currentSpawnData;
        private List<EnemySpawnData> _datas;
        private int _currentIndex;
        private SpawnCloneData _spawnCloneData;
        private CloneBuffAsset _cloneBuffAsset;
        private bool _isDuringSpawnWait;
        private bool _wasAnySpawn;

        public EnemySpawnData CurrentSpawnData => _currentSpawnData;

        /// <summary>
        /// spawnCloneData describes the unit each finished wait spawns.
        /// </summary>
        public void Init(List<EnemySpawnData> datas, SpawnCloneData spawnCloneData)
        {
            _datas = datas;
            _spawnCloneData = spawnCloneData;

            if (TryGetLevel(out int index))
            {
                // Entry 0 for levels 0 to 9, entry 1 for 10 to 19, and so on.
                _currentIndex = index / 10;
            }

            TryUnlockData();
        }

        private void TryUnlockData()
        {
            // Nothing changes once every entry is used.
            if (_currentIndex >= _datas.Count) { return; }

            if (TryGetLevel(out int index))
            {
                // Unlocks only on level 0 or a multiple of 10.
                if (index != 0 && index % 10 != 0) { return; }

                _currentSpawnData = _datas[_currentIndex++];
            }
        }

        /// <summary>
        /// The level is the current quest's place in the configured quest chain; false while no
        /// quest runs.
        /// </summary>
        private static bool TryGetLevel(out int index)
        {
            bool hasQuest = QuestsController.Instance.TryGetCurrentQuestAsset(out QuestAsset questAsset);
            index = ConfigsController.Instance.UnlocalizedProject.QuestAssets.IndexOf(questAsset);
            return hasQuest;
        }

        /// <summary>
        /// Ready when an entry is chosen, no spawn wait is running and fewer than the holder's max
        /// count of its clones live.
        /// </summary>
        public bool CanStartSpawn() => _currentSpawnData != null && !_isDuringSpawnWait &&
                                       (_spawnCloneData is not EnemySpawnCloneData enemySpawnCloneData ||
                                        _spawnCloneData.SpawnedCount < enemySpawnCloneData.EnemySpawnHolder.Data.MaxCloneCount);

        /// <summary>
        /// Waits the first spawn time, then the current entry's SpawnTime, and spawns one unit at
        /// spawnPoint.
        /// </summary>
        public void StartSpawnUnitWait(Transform spawnPoint)
        {
            _isDuringSpawnWait = true;
            float spawnTime = _wasAnySpawn ? _currentSpawnData.SpawnTime : _spawnCloneData.GetFirstSpawnTime();
            _wasAnySpawn = true;
            CoroutineController.Start(SpawnUnitAfterWait(spawnPoint, spawnTime));
        }

        private IEnumerator SpawnUnitAfterWait(Transform spawnPoint, float spawnTime)
        {
            yield return new WaitForSeconds(spawnTime);

            _spawnCloneData.SpawnPoint = spawnPoint;
            CloneFactory.CreateClone(_spawnCloneData, _cloneBuffAsset);
            _isDuringSpawnWait = false;
        }

        /// <summary>
        /// Units spawned afterwards carry this buff.
        /// </summary>
        public void SetCloneBuffAsset(CloneBuffAsset cloneBuffAsset)
        {
            _cloneBuffAsset = cloneBuffAsset;
        }

        public void Clear()
        {
            _currentIndex = 0;
        }
    }
}
