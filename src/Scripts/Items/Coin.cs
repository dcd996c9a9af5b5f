/*
 * Coin pickup built through the static CreateCoin factory from a shared prefab. Awake caches the
 * transform during Instantiate, and the factory then sets the value, which can enlarge the coin.
 * Start then plays the spawn sound and throws the coin to a random ground point through
 * ThrowSimulation.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    /// <summary>
    /// The prefab is shared by all coins and is assigned elsewhere; it has to be set before
    /// CreateCoin runs.
    /// </summary>
    public static GameObject coinPrefab;
    public AudioClip coinSpawnSound;
    public int value;
    private Transform _transform;

    private void Awake()
    {
        _transform = transform;
    }

    private void Start()
    {
        ReferenceManager.coinsSoundsManager.PlayOneShot(coinSpawnSound);
        Vector2 target = new Vector2(Random.Range(-5.74f, 5.0f), -0.49f);
        ThrowSimulation trajectory = GetComponent<ThrowSimulation>();
        trajectory.ThrowToTarget(target);
    }

    public void UpdateValue(int newValue)
    {
        value = newValue;
        // A value of 1 or less keeps the prefab scale. A value of 20 gives a scale of 1 + 0.025 *
        // 20 = 1.5.
        if (value > 1)
        {
            float scale = 1.0f + 0.025f * value;
            _transform.localScale = new Vector3(scale, scale, 1.0f);
        }
    }

    public static Coin CreateCoin(Vector3 position, int value)
    {
        GameObject coin = Instantiate(coinPrefab, position, Quaternion.identity);
        // This works before Start because Awake has already cached _transform during Instantiate.
        coin.GetComponent<Coin>().UpdateValue(value);

        return coin.gameObject.GetComponent<Coin>();
    }
}
