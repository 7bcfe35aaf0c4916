/*
 * Drives enemy spawning for one side. On Awake it looks up the current quest's spawner data for
 * its side and builds one spawn holder per holder data entry. It also builds one spawn clone logic
 * per target type except None, each gated by this spawner's unlocked flag. In play mode, once
 * unlocked, each frame starts a spawn wait on every ready holder at the shared spawn point and
 * then advances every clone logic by the frame time. Nothing spawns until Unlock is called, and
 * OnDestroy clears every holder.
 */
using System.Collections.Generic;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Controllers;
using Game.Scripts.Buffs;
using Game.Scripts.Buildings;
using Game.Scripts.Quests;
using UnityEngine;

namespace Game.Scripts.Clone
{
    public class EnemySpawner : MonoBehaviour, IGetUnlocked
    {
        #region Serialized Fields

        [SerializeField] private CloneSide _cloneSide;

        /// <summary>
        /// Only exposed through BigCloneSpawnPoint; the spawn waits started here use
        /// _cloneSpawnPoint.
        /// </summary>
        [SerializeField] private Transform _bigCloneSpawnPoint;
        
        [SerializeField] private Transform _cloneSpawnPoint;

        #endregion

        #region Private Fields

        private EnemySpawnerData _data;

        private List<EnemySpawnHolder> _enemySpawnHolders;

        /// <summary>
        /// Starts false, so Update does nothing until Unlock; it also answers IGetUnlocked for the
        /// holders and clone logics.
        /// </summary>
        private bool _isUnlocked;

        private List<SpawnCloneLogic> _spawnCloneLogics;

        #endregion

        #region Public Properties
        
        public CloneSide CloneSide => _cloneSide;
        public bool GetIsUnlocked => _isUnlocked;
        public Transform BigCloneSpawnPoint => _bigCloneSpawnPoint;

        #endregion

        #region MonoBehaviour

        private void Awake()
        {
            // Data lookup runs in Awake, so the current quest must be running before this spawner
            // wakes.
            Init();
        }

        private void Init()
        {
            TryFindData();
            InitSpawnHolders();
            InitSpawnLogics();
        }

        private void Update()
        {
            // Outside play mode the whole block is skipped, so clone logics receive no time
            // either.
            if (GameModeManager.Mode == GameMode.Play)
            {
                if (_isUnlocked)
                {
                    // Each holder that is ready starts its own spawn wait this frame, all using
                    // the same spawn point.
                    foreach (EnemySpawnHolder spawnHolder in _enemySpawnHolders)
                    {
                        if (spawnHolder.CanStartSpawn())
                        {
                            spawnHolder.CurrentEnemySpawnLogic.StartSpawnUnitWait(_cloneSpawnPoint);
                        }
                    }

                    foreach (SpawnCloneLogic spawnCloneLogic in _spawnCloneLogics)
                    {
                        spawnCloneLogic.DoUpdate(Time.deltaTime);
                    }
                }
            }
        }

        #endregion

        #region Other

        public void Unlock() => _isUnlocked = true;

        /// <summary>
        /// Reaches only the holders built in Awake, so it must be called after Awake.
        /// </summary>
        public void SetCloneBuffAsset(CloneBuffAsset cloneBuffAsset)
        {
            foreach (EnemySpawnHolder spawnHolder in _enemySpawnHolders)
            {
                spawnHolder.CurrentEnemySpawnLogic.SetCloneBuffAsset(cloneBuffAsset);
            }
        }

        public SpawnCloneLogic GetSpawnCloneLogic(CloneTargetType cloneTargetType)
        {
            // When no logic has the type, Find returns the default; None always misses, because
            // InitSpawnLogics skips it.
            return _spawnCloneLogics.Find(i => i.Data.CloneTargetType == cloneTargetType);
        }

        private void TryFindData()
        {
            // The current quest's spawner data for this spawner's side.
            QuestsController.Instance.TryGetCurrentQuestAsset(out QuestAsset questAsset);
            // Takes the first entry for this side; with no match _data is null, and
            // InitSpawnHolders then throws when it reads it.
            _data = questAsset.EnemySpawnerDatas.Find(i => i.CloneSide == _cloneSide);
        }

        private void InitSpawnHolders()
        {
            _enemySpawnHolders = new();

            // One holder is created per holder data of this side.
            foreach (EnemySpawnHolderData spawnHolderData in _data.SpawnHolderDatas)
            {
                EnemySpawnHolder spawnHolder = new();

                spawnHolder.Init(this, spawnHolderData, _cloneSide);

                _enemySpawnHolders.Add(spawnHolder);
            }
        }

        private void InitSpawnLogics()
        {
            _spawnCloneLogics = new();

            // Every enum value except None gets one logic, in the enum's value order.
            CloneTargetType[] cloneTargetTypes = (CloneTargetType[]) System.Enum.GetValues(typeof(CloneTargetType));
            
            foreach (CloneTargetType cloneTargetType in cloneTargetTypes)
            {
                if (cloneTargetType == CloneTargetType.None)
                {
                    continue;
                }

                // Each logic gets its own one-element list holding this spawner as its unlock
                // source.
                List<IGetUnlocked> getUnlockedList = new List<IGetUnlocked>() { this };
                _spawnCloneLogics.Add(SpawnCloneLogic.Create(cloneTargetType, getUnlockedList));
            }
        }

        private void OnDestroy()
        {
            // Relies on the list that Awake built.
            foreach (EnemySpawnHolder enemySpawnHolder in _enemySpawnHolders)
            {
                enemySpawnHolder.Clear();
            }
        }

        #endregion
    }
}
