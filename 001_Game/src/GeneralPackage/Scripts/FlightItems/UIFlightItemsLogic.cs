/*
 * Sends item icons from a point off screen toward the camera's origin. ShowMoveToUI with an
 * ItemAsset takes quantity pooled sprite objects, parents them to the camera and gives them the
 * item's sprite. It then tweens each one and returns it to the pool when its tween ends.
 */
using Game.Scripts.FlightItems;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.Common.Pool;
using System.Collections.Generic;
using UnityEngine;

namespace GeneralPackage.Scripts.FlightItems
{
    public class UIFlightItemsLogic
    {
        private UIFlightItemData _data;
        private Camera _camera;

        public void ShowMoveToUI(string itemId, Vector3 positionInWorld, int quantity = 1)
        {
            if (!InventoryManager.GetAllItems().TryGetValue(itemId, out var itemValue))
            {
                return;
            }
        }
        
        public void ShowMoveToUI(ItemAsset itemAsset, Vector3 positionInWorld, int quantity = 1)
        {
            var viewportPos = _camera.WorldToViewportPoint(positionInWorld);
            // The start is the screen centre moved 10000 units along x and y, at 100 units past
            // the near clip plane; the tween keeps that depth.
            var positionInUI = new Vector3(Screen.width / 2f + 10000, Screen.height / 2f + 10000, _camera.nearClipPlane + 100);

            var sprite = itemAsset.Sprite;
            var itemSprites = CreateNewSprites(quantity, positionInUI , sprite);


            // The delay is the whole flight time divided by MaxNumberItem: for TimeFlightToHud 1
            // and MaxNumberItem 5 it is 0.2 s, the same for every item.
            var time = _data.TimeFlightToHud / _data.MaxNumberItem;

            for (var i = 0; i < itemSprites.Count; i++)
            {
                var spriteObject = itemSprites[i];
                LeanTween.move(spriteObject, new Vector3(0f, 0f, positionInUI.z), _data.TimeFlightToHud).setDelay(time).setEase(LeanTweenType.easeInCubic).setOnComplete(() =>
                {
                    // Each sprite goes back to the pool only when its own tween completes.
                    PoolController.Instance.Destroy(PoolObjectTyping.UIFlightItem, spriteObject);

                });
            }
        }
        private List<GameObject> CreateNewSprites(int quantity, Vector3 position, Sprite sprite)
        {
            var spawnedGO = new List<GameObject>();
            for (var i = 0; i < quantity; i++)
            {
                var go = PoolController.Instance.Spawn(PoolObjectTyping.UIFlightItem);
                go.transform.SetParent(_camera.transform);
                var spriteImage = go.GetComponent<SpriteRenderer>();
                spriteImage.sprite = sprite;
                go.transform.position = position;

                spawnedGO.Add(go);
            }

            return spawnedGO;
        }
        
    }
}
