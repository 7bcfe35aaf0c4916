/*
 * Serializable pair of a CloneSide and an Inspector-limited 0–100 probability.
 */
using System;
using Game.Scripts.Clone;
using UnityEngine;

[Serializable]
public class CloneSideProbability
{
    public CloneSide CloneSide;
    [Range(0, 100)] public float Probability;
}
