/*
 * Serialized settings for leader respawns: the try cooldown, the leader prefab, the spawn effect
 * and a probability list for each side.
 */
using Game.Scripts.Clone;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class SpawnCloneLeadersData {
  [SerializeField] private List<CloneSideProbability> _probabilities;
  public float CooldawnTrySpawn;
  public Clone Prefab;
  public ParticleSystem SpawnEffect;

  public CloneSideProbability GetCloneSideProbability(CloneSide cloneSide)
  {
    // Returns the first entry for the side, or null when the side has no entry.
    return _probabilities.FirstOrDefault(i => i.CloneSide == cloneSide);
  }
}
