/*
 * Returns random points inside a rectangle spanning from this object's position to that position
 * plus xLength and yLength, with the far corner fixed at Start.
 */
using UnityEngine;

public class BlueArrowsSpawnLine : MonoBehaviour
{
    public float xLength;
    public float yLength;

    private float xEnd;
    private float yEnd;

    void Start()
    {
        xEnd = xLength + transform.position.x;
        yEnd = yLength + transform.position.y;
    }

    public Vector3 RandomSpawnPosition()
    {
        return new Vector3(Random.Range(transform.position.x, xEnd), Random.Range(transform.position.y, yEnd));
    }
}
