/*
 * Contract that returns an attack position for a given origin point.
 */
using UnityEngine;

public interface IGetAttackPosition
{
    public Vector3 GetAttackPosition(Vector3 from);
}
