/*
 * Opens a set of two-point doors while the player stands in a trigger zone of a placed building,
 * and closes them when the player leaves. On init the asset's move time and curve are handed to
 * every door, and enter and exit handlers are registered on the player checker. Entering moves the
 * doors to their end point only once the building is placed. Leaving sends them back to their
 * start point.
 */
namespace GeneralPackage.Buildings.Main.Scripts
{
    using System.Collections.Generic;
    using Game.Scripts.Clone;
    using GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts;
    using GeneralPackage.Scripts.Inventory;
    using GeneralPackage.Scripts.Rewards;
    using UnityEngine;

    public class MoveDoorsBuilding : Building<MoveDoorsBuildingState>
    {
        [SerializeField]
        private PlayerChecker _playerChecker;

        [SerializeField]
        private List<TwoPointsMovement> _doors;

        private MoveDoorsBuildingAsset _moveDoorsBuildingAsset;

        private MoveDoorsBuildingAsset MoveDoorsBuildingAsset => _moveDoorsBuildingAsset;

        protected override void OnInit()
        {
            // The cast throws if the building was given an asset of another type, so this building
            // needs a MoveDoorsBuildingAsset.
            _moveDoorsBuildingAsset = (MoveDoorsBuildingAsset)Asset;

            foreach (var door in _doors)
            {
                door.Init(MoveDoorsBuildingAsset.MoveTime, MoveDoorsBuildingAsset.MoveCurve);
            }

            _playerChecker.Init(null, OnPlayerEnter, OnPlayerExit);
        }

        /// <summary>
        /// Doors built with the player at them open at once.
        /// </summary>
        protected override void OnBuildingComplete()
        {
            base.OnBuildingComplete();

            // A player who is already inside when building ends raises no new enter event, so the
            // handler is called directly.
            if (_playerChecker.HasPlayer())
                OnPlayerEnter();
        }

        /// <summary>
        /// The doors of a standing building open for the player.
        /// </summary>
        private void OnPlayerEnter()
        {
            if (State.IsPlaced == false)
                return;

            foreach (var door in _doors)
            {
                door.ToEnd();
            }
        }

        /// <summary>
        /// Exit has no placement check, so doors are sent to their start point in any state.
        /// </summary>
        private void OnPlayerExit()
        {
            foreach (var door in _doors)
            {
                door.ToStart();
            }
        }

        protected override void Clear()
        {
            // The checker is a serialized reference, so it is null-checked before it is cleared.
            if (_playerChecker != null)
                _playerChecker.Clear();

            base.Clear();
        }
    }
}
