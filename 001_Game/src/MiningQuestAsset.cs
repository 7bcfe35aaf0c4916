/*
 * A quest asset for the mining quest type, created from the asset menu, that names the item
 * involved.
 */
using GeneralPackage.Scripts.Inventory;
using Game.Scripts.Quests;
using UnityEngine;

[CreateAssetMenu(fileName = "MiningQuestAsset", menuName = "Game/Quests/MiningQuestAsset")]
public class MiningQuestAsset : QuestAsset
{
    public ItemAsset ItemAsset;
    public override QuestType QuestType => QuestType.Mining;
}
