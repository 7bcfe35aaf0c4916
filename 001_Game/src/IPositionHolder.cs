/*
 * Combines the position getter, attack position and setter with forward and Transform.
 */
using UnityEngine;

public interface IPositionHolder : IGetPosition, IGetAttackPosition, ISetPosition
{
    public Vector3 GetForward();
    public Transform GetTransform { get; }
}
