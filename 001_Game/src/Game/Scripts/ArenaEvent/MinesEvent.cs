/*
 * On Activate, places mines at a random subset of the configured points and ends itself once every
 * mine is used. Each mine shares its MineInfo with the event. On each update, UpdateMines marks an
 * info used when its mine is destroyed or inactive. Clear destroys any remaining mine objects and
 * drops the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Game.Scripts.ArenaEvent
{
    public class MinesEvent : ArenaEvent
    {
        private LinkedList<MineInfo> _mines;
        private MinesEventData _data;

        public MinesEvent(MinesEventData data) : base(data)
        {
            _data = data;
        }

        public override void Activate()
        {
            base.Activate();
            // Caps the count at the number of points, so a MinesCount of 5 with 3 points places 3
            // mines.
            int minesCount = Math.Min(_data.MinesCount, _data.Points.Count);
            Transform[] selection = GeneralPackage.Scripts.Common.RandomUtils.GetRandomSelection(_data.Points, minesCount);
            _mines = new LinkedList<MineInfo>();
            foreach (Transform point in selection)
            {
                CreateMine(point);
            }
        }

        private void CreateMine(Transform point)
        {
            MineInfo info = new MineInfo();
            // The mine is parented to the point so it starts at the point's position. The info
            // receives the mine before Init, since the mine writes back into that info.
            Mine mine = UnityEngine.Object.Instantiate(_data.Prefab, point);
            info.Mine = mine;
            mine.Init(_data.MineData, info);
            _mines.AddLast(info);
        }

        protected override void OnUpdated(float deltaTime)
        {
            UpdateMines();
        }

        /// <summary>
        /// A mine that went off has turned itself off; once every mine is used the event is over.
        /// </summary>
        private void UpdateMines()
        {
            foreach (MineInfo info in _mines)
                info.IsUsed |= info.Mine == null || info.Mine.gameObject.activeSelf == false;

            // All is true for an empty list, so with no points or a MinesCount of 0 the first
            // update deactivates the event.
            if (_mines.All(info => info.IsUsed))
                Deactivate();
        }

        public override void Clear(bool onDestroy)
        {
            base.Clear(onDestroy);
            ClearAllMines(onDestroy);
        }

        private void ClearAllMines(bool onDestroy)
        {
            if (_mines == null) return;
            foreach (MineInfo mineInfo in _mines)
            {
                // Every clear destroys the mine objects, spent or not. The null check skips mines
                // Unity already destroyed.
                if (mineInfo.Mine != null)
                    GameObject.Destroy(mineInfo.Mine.gameObject);
            }

            _mines = null;
        }
    }
}
