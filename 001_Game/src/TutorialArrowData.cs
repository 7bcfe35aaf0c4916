using System;
using Game.Scripts.Buildings;
using GeneralPackage.Scripts.Common;
using MapManagerPackage.Scripts.Conditions;
using UnityEngine;

/// <summary>
/// Serializable, so Unity stores and shows these fields inline in whatever component holds the
/// data.
/// </summary>
[Serializable]
public class TutorialArrowData
{
    public float DefaultChangeOffsetDistance;
    public float LongChangeOffsetDistance;
    public float ZRotation;
    public Vector3 DefaultStartOffset;
    public Vector3 NearStartOffset;
    /// <summary>
    /// Whether the arrow is shown now; runtime state, not saved.
    /// </summary>
    [NonSerialized] public bool IsEnable;

    /// <summary>
    /// The long distance for a long range, else the default one.
    /// </summary>
    public float GetChangeOffsetDistance(TutorialPackage.Scripts.Arrow.TutorialArrowRange range)
    {
        return range == TutorialPackage.Scripts.Arrow.TutorialArrowRange.Long ? LongChangeOffsetDistance : DefaultChangeOffsetDistance;
    }
}
