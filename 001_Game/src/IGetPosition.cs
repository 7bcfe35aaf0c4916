/*
 * Contract for anything that reports a position as a Vector3.
 */
using UnityEngine;

public interface IGetPosition
{
    public Vector3 GetPosition();
}
