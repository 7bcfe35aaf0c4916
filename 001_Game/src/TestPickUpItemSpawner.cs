/*
 * Stays across scene loads. Spawn instantiates the configured pickup prefab at the spawn point
 * with identity rotation and appends a one-count "skin_teal" item instance to _giveItems.
 */
using System.Collections.Generic;
using GeneralPackage.Items.Scripts.PickUpItems;
using GeneralPackage.Scripts.Inventory;
using UnityEngine;

public class TestPickUpItemSpawner : MonoBehaviour
{
    [SerializeField] private AbstractPickUpItem _pickUpItem;
    [SerializeField] private Transform _spawnPoint;
    [SerializeField] private List<ItemInstance> _giveItems;

    private void Awake()
    {
        // Passing the component keeps its game object across scene loads.
        DontDestroyOnLoad(this);
    }

    private void Spawn()
    {
        AbstractPickUpItem pickUpItem = Instantiate(_pickUpItem, _spawnPoint.position, Quaternion.identity);
        var itemInstance = new ItemInstance{ Count = 1, ItemAsset = ItemResources.GetItemAsset("skin_teal")};
        _giveItems.Add(itemInstance);
    }
}
