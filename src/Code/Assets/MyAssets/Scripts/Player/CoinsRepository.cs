/*
 * Persistent coin wallet: a static cache mirrored into PlayerPrefs under "coins". Awake writes 0
 * if the key is missing, then loads it; until Awake runs, the cache reads 0.
 */
using UnityEngine;

public class CoinsRepository : MonoBehaviour
{
    static int _coins;

    void Awake()
    {
        if (! PlayerPrefs.HasKey("coins")) {
            PlayerPrefs.SetInt("coins", 0);
        }

        _coins = PlayerPrefs.GetInt("coins");
    }

    public static void Store(int amount)
    {
        PlayerPrefs.SetInt("coins", amount);
        _coins = amount;
    }

    public static void Increase(int amount)
    {
        // Increase and Reduce update the cache first, then write it back to PlayerPrefs.
        _coins += amount;
        PlayerPrefs.SetInt("coins", _coins);
    }

    public static int Amount()
    {
        return _coins;
    }

    public static void Reduce(int amount)
    {
        _coins -= amount;
        PlayerPrefs.SetInt("coins", _coins);
    }
}
