/*
 * Shows queued tips one at a time. Each frame, while no cell is on screen, it advances the
 * cooldown. Once the cooldown has passed, it dequeues the next data, runs a StartBaseInfoLogic for
 * it, creates a cell under _cellParent and starts the cell's move. The cell lives _lifeTime
 * seconds and is then destroyed, and a new _cooldown wait starts before the next tip. Data can be
 * queued at any time.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GeneralPackage.Scripts.Common.ToolTips
{
    public class BaseInfoController : Singleton.Singleton<BaseInfoController>
    {
        [SerializeField] private BaseInfoCell _baseInfoCellPrefab;
        [SerializeField] private Transform _cellParent;
        [SerializeField] private float _lifeTime;
        [SerializeField] private float _cooldown;
        [SerializeField] private float _moveTime;
        [SerializeField] private float _moveDistance;

        private Queue<BaseInfoData> _baseInfoDatas;
        private BaseInfoCell _currentCell;
        private WaitTimeLogic _cooldownTimeLogic;
        private WaitTimeLogic _lifeTimeLogic;

        /// <summary>
        /// The queue starts empty and the first tip may show at once.
        /// </summary>
        private void Awake()
        {
            _baseInfoDatas = new Queue<BaseInfoData>();
            _cooldownTimeLogic = new WaitTimeLogic();
        }

        private void Update()
        {
            float deltaTime = Time.deltaTime;
            
            // Removal runs after showing, so a tip removed this frame restarts the cooldown and no
            // new tip can appear in the same frame.
            TryShowByCooldown(deltaTime);
            TryRemoveCell(deltaTime);
        }
        
        private void TryRemoveCell(float deltaTime)
        {
            if (_currentCell == null)
                return;
            
            // _lifeTimeLogic is replaced each time a cell is set, so it always belongs to the
            // current cell.
            _lifeTimeLogic.DoUpdate(deltaTime);

            if (_lifeTimeLogic.IsWaited)
                RemoveCell();
        }

        private void RemoveCell()
        {
            Destroy(_currentCell.gameObject);
            _currentCell = null;
            
            RestartCooldownLogic();
        }

        private void TryShowByCooldown(float deltaTime)
        {
            if (_currentCell != null)
                return;

            // The check comes before DoUpdate, so the frame that finishes the wait shows nothing;
            // the tip appears on the next frame.
            if (!_cooldownTimeLogic.IsWaited)
            {
                _cooldownTimeLogic.DoUpdate(deltaTime);
                
                return;
            }
            
            TryShow();
        }

        public void AddData(BaseInfoData data)
        {
            _baseInfoDatas.Enqueue(data);
        }

        private void TryShow()
        {
            bool showed;
            
            // Loops until an item gives a cell or the queue is empty; since TryShow(data) returns
            // true, the first item dequeued is shown.
            do
            {
                if (_baseInfoDatas.Count == 0)
                    return;

                BaseInfoData data = _baseInfoDatas.Dequeue();
                showed = TryShow(data);
            } 
            while (!showed);
        }

        private bool TryShow(BaseInfoData data)
        {
            // Each tip gets a fresh StartBaseInfoLogic; the cell is created whether or not CanShow
            // lets TryStart go ahead.
            var startLogic = new StartBaseInfoLogic();
            startLogic.Init(data);
            startLogic.TryStart();
            
            var cell = Instantiate(_baseInfoCellPrefab, _cellParent);
            cell.SetContent(data);
            
            _currentCell = cell;
            
            RestartLifeTimeLogic();
            StartMoveCell(cell);

            return true;
        }

        private void RestartLifeTimeLogic()
        {
            _lifeTimeLogic = new WaitTimeLogic(_lifeTime, false);
        }

        private void RestartCooldownLogic()
        {
            _cooldownTimeLogic = new WaitTimeLogic(_cooldown, true);
        }

        /// <summary>
        /// Each cell gets its move time and distance from this controller and rises from where it
        /// was placed under the parent.
        /// </summary>
        private void StartMoveCell(BaseInfoCell cell)
        {
            var moveData = new MoveUILogicData();
            moveData.Init(_moveTime, _moveDistance);

            var moveLogic = new MoveUILogic();
            moveLogic.Init(moveData, cell.transform, cell.gameObject);
            moveLogic.StartMove(cell.transform.position);
        }
    }
}
