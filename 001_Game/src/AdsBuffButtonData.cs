/*
 * A serializable entry that pairs a buff and its view prefab with a weight, which it exposes
 * through IGetWeight.
 */
using Game.Scripts.Buffs;
using GeneralPackage.Scripts.Common.Utils;
using UnityEngine;

[System.Serializable]
public class AdsBuffButtonData : IGetWeight
{
    public float Weight;
    public BuffAsset BuffAsset;
    public GameObject ViewPrefab;

    public float GetWeight => Weight;
}
