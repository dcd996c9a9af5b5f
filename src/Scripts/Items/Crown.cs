/*
 * Crown pickup created from a shared static prefab by CreateCrown. On Start it plays the spawn
 * sound and hands its motion to ThrowCrown, whose impulse launches it.
 */
using UnityEngine;

public class Crown : MonoBehaviour
{
    public static GameObject crownPrefab;
    public AudioClip coinSpawnSound;
    /// <summary>
    /// Defaults to 10 and, unlike Coin, never changes the crown's scale.
    /// </summary>
    public int value = 10;
    private Transform _transform;

    private void Awake()
    {
        _transform = transform;
    }

    private void Start()
    {
        ReferenceManager.coinsSoundsManager.PlayOneShot(coinSpawnSound);
        Vector2 target = new Vector2(Random.Range(-3.0f, 0.0f), -0.49f);
        ThrowCrown trajectory = GetComponent<ThrowCrown>();
        trajectory.Throw();
    }

    public static Crown CreateCrown(Vector3 position)
    {
        GameObject crown = Instantiate(crownPrefab, position, Quaternion.identity);

        return crown.gameObject.GetComponent<Crown>();
    }
}
