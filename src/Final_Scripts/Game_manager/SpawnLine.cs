using UnityEngine;

// Spawns at a random point of the line from its position to its position + (xLength, yLength).
public class SpawnLine : MonoBehaviour, ISpawner
{
    public float xLength;
    public float yLength;

    public GameObject Spawn(GameObject enemy)
    {
        return Instantiate(enemy, RandomSpawnPosition(), Quaternion.identity);
    }

    private Vector3 RandomSpawnPosition()
    {
        float distance = Random.Range(0f, 1f);
        return new Vector3(
            transform.position.x + xLength * distance,
            transform.position.y + yLength * distance,
            transform.position.z
        );
    }
}
