/*
 * Contract for assigning a new Vector3 position to an object.
 */
using UnityEngine;

public interface ISetPosition
{
    public void SetPosition(Vector3 newPosition);
}
