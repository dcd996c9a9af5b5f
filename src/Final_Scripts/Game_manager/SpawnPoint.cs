using UnityEngine;

// Spawns at its own position.
public class SpawnPoint : MonoBehaviour, ISpawner
{
    public GameObject Spawn(GameObject enemy)
    {
        return Instantiate(enemy, transform.position, Quaternion.identity);
    }
}
