/*
 * The owner drives this plain class: it calls Init with the zone and its data first, then DoUpdate
 * every frame with the frame time. Its state is the timer reference and the moving flag. When
 * there is no timer and the zone is not moving, a new wait starts, which is also what happens on
 * the first update.
 */
using System;
using GeneralPackage.Scripts.Common;
using UnityEngine;
using Utils = GeneralPackage.Scripts.Common.Utils;
using Random = UnityEngine.Random;

namespace Game.Scripts.ArenaEvent
{
    /// <summary>
    /// Cycles the zone: wait ChangeTargetTime, pick a random point, move at Speed until within
    /// DistanceTolerance, then wait again.
    /// </summary>
    public class MoveDeathZoneLogic
    {
        private const float DistanceTolerance = 0.1f;

        private DeathZone _deathZone;
        private MoveDeathZoneData _data;
        private Transform _target;
        private WaitTimeLogic _changeTargetLogic;

        private bool _isMoving;

        public void Init(DeathZone deathZone, MoveDeathZoneData data)
        {
            _deathZone = deathZone;
            _data = data;
        }

        public void DoUpdate(float deltaTime)
        {
            // The wait before the next point runs on the clock.
            _changeTargetLogic?.OnUpdate();
            UpdateMovement(deltaTime);
            // Movement runs before the arrival check, so the frame that reaches the point also
            // ends the move, and the next update starts the wait.
            TryStartChangeTarget();
        }

        private void TryStartChangeTarget()
        {
            if(_changeTargetLogic != null) return;
            
            if (!_isMoving) { StartChangeTarget(); return; }
            
            float distanceToTarget = Vector3.Distance(_target.position, _deathZone.transform.position);
            if(distanceToTarget > DistanceTolerance) return;
            TryStopMovement();
        }
        
        private void StartChangeTarget()
        {
            // A ChangeTargetTime of 4 started at time 10 picks a new point at 14.
            _changeTargetLogic = new WaitTimeLogic(_data.ChangeTargetTime, Time.time + _data.ChangeTargetTime, ChangeTarget);
        }

        private void ChangeTarget()
        {
            _target = GetRandomPoint();
            // Dropping the timer lets TryStartChangeTarget go on to the arrival check instead of
            // returning early.
            _changeTargetLogic = null;
            _isMoving = true;
        }

        private void UpdateMovement(float deltaTime)
        {
            if(!_isMoving) return;
            // A Speed of 5 at 0.02 seconds per frame moves at most 0.1 units a frame and never
            // overshoots the target.
            _deathZone.transform.position = Vector3.MoveTowards(_deathZone.transform.position, _target.position, _data.Speed * deltaTime);
        }
        
        private void TryStopMovement()
        {
            _isMoving = false;
        }

        /// <summary>
        /// Stops the zone where it is, with no wait pending.
        /// </summary>
        public void Clear()
        {
            _changeTargetLogic = null;
            _isMoving = false;
        }

        private Transform GetRandomPoint()
        {
            // The integer overload of Random.Range excludes its upper bound, so the index falls
            // within 0 to Count minus 1.
            int index = Random.Range(0, _data.Points.Count);
            return _data.Points[index];
        }
    }
}
