/*
 * Picks target points across a rectangle that starts at this object's position, and maps each
 * point to a spawn point above and to the left of it.
 */
using UnityEngine;

public class AirStrikeHitArea : MonoBehaviour
{
    public float heightToSky;
    public float xLength;
    public float yLength;

    private float rightTopY;

    private void Start()
    {
        rightTopY = transform.position.y + yLength;
    }

    /// <summary>
    /// Steps x by xLength / count from the left edge and picks y at random between the base and the
    /// top cached in Start. With x 0, xLength 10 and count 4, the points sit at x 0, 2.5, 5 and
    /// 7.5. A count of 0 gives an empty array.
    /// </summary>
    public Vector3[] GetHitPoints(int count)
    {
        Vector3[] hitPoints = new Vector3[count];
        float xPart = xLength / count;
        float x = transform.position.x;
        for (int i = 0; i < count; i++)
        {
            hitPoints[i] = new Vector3(x, Random.Range(transform.position.y, rightTopY));
            x += xPart;
        }
        return hitPoints;
    }

    /// <summary>
    /// Raises the point by heightToSky and shifts it left by heightToSky plus the point's height
    /// above the base. With area y 0, hit (5, 2) and heightToSky 10, the spawn point is (-7, 12).
    /// </summary>
    public Vector3 ConvertHitPointToSpawnPoint(Vector3 hitPoint)
    {
        float oppositeHeight = Mathf.Abs(transform.position.y - hitPoint.y);
        return new Vector3(hitPoint.x - heightToSky - oppositeHeight, hitPoint.y + heightToSky);
    }
}
