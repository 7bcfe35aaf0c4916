/*
 * Pairs one holder data entry with its own spawn logic, which Init builds from the data's spawn
 * entries and from clone data that CloneFactory makes for this holder and side. Init must run
 * before CanStartSpawn or Clear, since both use the logic it creates. Spawning is held back until
 * the owner is unlocked and the data has a prefab, and then depends on the logic's own readiness.
 */
using GeneralPackage.Buildings.Main.Scripts;
using UnityEngine;

namespace Game.Scripts.Clone
{
    public class EnemySpawnHolder
    {
        #region Public Fields

        public Transform SpawnPoint;
        public ParticleSystem SpawnEffect;

        #endregion

        #region Private Fields

        private CurrentEnemySpawnLogic _currentEnemySpawnLogic;

        private IGetUnlocked _getUnlocked;

        #endregion

        #region Public Properties

        public EnemySpawnHolderData Data { get; private set; }

        public CurrentEnemySpawnLogic CurrentEnemySpawnLogic => _currentEnemySpawnLogic;

        #endregion

        #region Other

        public void Init(IGetUnlocked getUnlocked, EnemySpawnHolderData data, CloneSide side)
        {
            _getUnlocked = getUnlocked;
            Data = data;
            _currentEnemySpawnLogic = new CurrentEnemySpawnLogic();
            // The holder itself is handed to the factory along with the side.
            _currentEnemySpawnLogic.Init(data.SpawnDatas, CloneFactory.CreateEnemySpawnCloneData(this, side));
        }

        public bool CanStartSpawn()
        {
            // Checks in order: owner unlocked, prefab present, then the spawn logic's own
            // readiness.
            return _getUnlocked.GetIsUnlocked && Data.Prefab && _currentEnemySpawnLogic.CanStartSpawn();
        }

        public void Clear()
        {
            _currentEnemySpawnLogic.Clear();
        }

        #endregion
    }
}
