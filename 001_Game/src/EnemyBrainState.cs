/*
 * Serializable pairing of a buff asset id with a BuffState value.
 */
using System;
using GeneralPackage.Items.Scripts.PickUpItems;

[Serializable]
public class EnemyBrainState
{
    public string BuffAssetId;
    public BuffState BuffState;
}
