using Game.Scripts.Core;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Scripts.Clone
{
    /// <summary>
    /// Chooses enemy spawn data, moving to the next entry on every tenth level.
    /// </summary>
    public class CurrentEnemySpawnLogic
    {
        private EnemySpawnData _currentSpawnData;
        private List<EnemySpawnData> _datas;
        private int _currentIndex;

        public EnemySpawnData CurrentSpawnData => _currentSpawnData;

        public void Init(List<EnemySpawnData> datas)
        {
            _datas = datas;

            if (SelectHighestOpenedLevelInLevelContent.TryGetLevel(out int index))
            {
                // Levels below 9 are treated as 9, so the computed index is at least 1 - 0 = 1.
                if (index < 9) { index = 9; }

                // For level 9 the index is 1 - 10 % 10 = 1; for level 14 it is 1 - 15 % 10 = -4.
                _currentIndex = +1 - (index + 1) % 10;
            }

            TryUnlockData();
        }

        private void TryUnlockData()
        {
            // Nothing changes once every entry is used.
            if (_currentIndex >= _datas.Count) { return; }

            if (SelectHighestOpenedLevelInLevelContent.TryGetLevel(out int index))
            {
                // Unlocks only on level 0 or a multiple of 10.
                if (index != 0 && index % 10 != 0) { return; }

                _currentSpawnData = _datas[_currentIndex++];
            }
        }

        public void Clear()
        {
            _currentIndex = 0;
        }
    }
}
