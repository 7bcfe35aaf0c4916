/*
 * Gives each side listed in the views asset a random armor view and avatar icon. Indexes are drawn
 * without repeats from pools of asset indexes. The chosen indexes and the side's name are written
 * into the saved match state. The getters look up a side's picks and need Init to have run for
 * that side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Scripts.Clone;
using Game.Scripts.Upgrades;
using GeneralPackage.Scripts.Common.Singleton;
using SaveManagerPackage.Scripts.SaveStates;
using UnityEngine;

namespace GeneralPackage.Scripts.Common.ToolTips
{
    public class EnemyViewsController : Singleton<EnemyViewsController>
    {
        [SerializeField] private EnemyViewsAsset _enemyViewsAsset;

        private Dictionary<CloneSide, EnemyViewData> _enemyArmors = new Dictionary<CloneSide, EnemyViewData>();
        private Dictionary<CloneSide, Sprite> _enemyAvatarIcons = new Dictionary<CloneSide, Sprite>();

        private List<int> _armorIndexes = new List<int>();
        private List<int> _avatarIconIndexes = new List<int>();

        public void Init()
        {
            // The pools are refilled only when empty, so a second Init keeps drawing from what the
            // first one left.
            if (_armorIndexes.Count == 0)
                _armorIndexes.AddRange(Enumerable.Range(0, _enemyViewsAsset.Views.Count));
            
            if (_avatarIconIndexes.Count == 0)
                _avatarIconIndexes.AddRange(Enumerable.Range(0, _enemyViewsAsset.AvatarIcons.Count));

            foreach (CloneSide side in _enemyViewsAsset.Sides)
            {
                EnemyViewData armor = GetRandomArmor(out var armorIndex);
                _enemyArmors[side] = armor;
                // Remove drops the drawn value, not a position, so that index can't be drawn
                // again.
                _armorIndexes.Remove(armorIndex);

                Sprite avatarIcon = GetRandomAvatarIcon(out var avatarIconIndex);
                _enemyAvatarIcons[side] = avatarIcon;
                _avatarIconIndexes.Remove(avatarIconIndex);

                // The match knows each side by its name and the views picked for it.
                SaveManager.GameState.MatchState.Enemies[side] = new EnemyMatchState
                {
                    Name = side.ToString(), ArmorIndex = armorIndex, AvatarIconIndex = avatarIconIndex,
                };
            }
        }

        private EnemyViewData GetRandomArmor(out int viewIndex)
        {
            int randomIndex = UnityEngine.Random.Range(0, _armorIndexes.Count);
            // Random.Range with ints excludes the upper bound, so every remaining index can be
            // picked. With an empty pool, index 0 is used: with three views and four sides, the
            // fourth side gets view 0.
            viewIndex = _armorIndexes.Count == 0 ? 0 : _armorIndexes[randomIndex];

            return _enemyViewsAsset.Views[viewIndex];
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for a side that Init didn't assign.
        /// </summary>
        public Armor GetDefaultArmor(CloneSide side) =>
            _enemyArmors[side].DefaultView;
        
        public Armor GetBigArmor(CloneSide side) =>
            _enemyArmors[side].BigView;

        private Sprite GetRandomAvatarIcon(out int viewIndex)
        {
            int randomIndex = UnityEngine.Random.Range(0, _avatarIconIndexes.Count);
            viewIndex = _avatarIconIndexes.Count == 0 ? 0 : _avatarIconIndexes[randomIndex];
            
            return _enemyViewsAsset.AvatarIcons[viewIndex];
        }

        public Sprite GetDefaultAvatarIcon(CloneSide side) => _enemyAvatarIcons[side];
    }
}
