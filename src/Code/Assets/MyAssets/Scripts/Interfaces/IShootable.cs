/*
 * Contract for shooters told to Shoot at a Vector3 target position.
 */
using UnityEngine;

public interface IShootable
{
    void Shoot(Vector3 targetPosition);
}
