/*
 * Spawns pooled world items one after another from a start transform and flies each along a
 * parabola to an end transform. The height, flight time and spawn delay all come from _data.
 */
using Game.Scripts.FlightItems;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.Common.Pool;
using GeneralPackage.Scripts.Coroutine_;
using UnityEngine;
using System.Collections;

namespace GeneralPackage.Scripts.FlightItems
{
    public class WorldFlightItemsLogic
    {
        private WorldFlightItemData _data;
        public void ShowFlightItem(FlightItem flightPrefab, Transform startPoint, Transform endPoint, int quantity, out float totalFlightTime)
        {
            // Estimates when the last item lands: for TimeFlight 1, DelaySpawnNewItem 0.1 and
            // quantity 5 it is 1 + 5 × 0.1 = 1.5 s.
            totalFlightTime =_data.TimeFlight + (quantity * _data.DelaySpawnNewItem);

            CoroutineController.Start(ShowingWithDelay(flightPrefab, quantity, startPoint, endPoint));
        }

        private void SpawnAndMoveItem(FlightItem prefab, Vector3 startPosition, Transform endPoint)
        {
            var spawnObject = PoolController.Instance.Spawn(PoolObjectTyping.WorldFlightItem);
            spawnObject.transform.position = startPosition;
            // A pooled object without a FlightItem stays where it was placed.
            if (!spawnObject.TryGetComponent(out FlightItem flightItem))
            {
                return;
            }
            
            flightItem.MoveInParabola(startPosition, endPoint, _data.Height, _data.TimeFlight);
        }

        private IEnumerator ShowingWithDelay(FlightItem prefab,int numberItem, Transform startPoint, Transform endPoint)
        {
            for (var i = 0; i < numberItem; i++)
            {
                // The start position is read again at each spawn, so a moving start point shifts
                // the later items.
                SpawnAndMoveItem(prefab, startPoint.transform.position, endPoint);

                yield return new WaitForSeconds(_data.DelaySpawnNewItem);
            }
        }
    }
}
