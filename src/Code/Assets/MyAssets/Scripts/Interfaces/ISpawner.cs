/*
 * Contract for spawners that take an enemy GameObject and return a GameObject.
 */
using UnityEngine;

public interface ISpawner
{
    GameObject Spawn(GameObject enemy);
}
