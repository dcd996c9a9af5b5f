/*
 * Keeps the run's coin count, the highest count reached and the lost-coin tallies in static fields
 * shared across scenes. An instance only resets the per-scene lost count on each scene load;
 * callers reset the rest through ResetCount. EndGame scales the final count by a multiplier that
 * CheckRewardMultiplier sets from the current difficulty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CoinManager : MonoBehaviour
{
    private static int CoinCount = 0;
    private static int MaxCoinsCount = 0;
    private static float _rewardMultiplier = 1.0f;
    private static int LostCoinsCount = 0;
    private static int TotalLostCoinsCount = 0;

    private void Awake()
    {
        SceneManager.sceneLoaded += SceneLoaded;
    }

    private void SceneLoaded(Scene scene, LoadSceneMode m)
    {
        ResetLostCoinsCount();
    }

    public static void CheckRewardMultiplier()
    {
        // A difficulty that matches none of the three values leaves the previous multiplier in
        // place.
        if (GameDifficultiesService.Current == GameDifficultiesService.EASY)
        {
            _rewardMultiplier = 0.5f;
        } else if (GameDifficultiesService.Current == GameDifficultiesService.NORMAL)
        {
            _rewardMultiplier = 1.0f;
        } else if (GameDifficultiesService.Current == GameDifficultiesService.HARD)
        {
            _rewardMultiplier = 2.0f;
        }
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= SceneLoaded;
    }


    public static int getCoinCount => CoinCount;

    public static int getMaxCoinsCount => MaxCoinsCount;

    public static void ResetCount()
    {
        CoinCount = 0;
        LostCoinsCount = 0;
        TotalLostCoinsCount = 0;

        MaxCoinsCount = 0;
    }

    public static void IncreaseCount(int amount)
    {
        CoinCount += amount;

        if (MaxCoinsCount < CoinCount)
        {
            MaxCoinsCount = CoinCount;
        }
    }

    public static void DecreaseCount(int amount)
    {
        CoinCount -= amount;

        // The count is clamped at zero, which is the value GameManager's game-over check looks
        // for.
        if(CoinCount < 0)
        {
            CoinCount = 0;
        }
    }

    public static int getLostCoinsCount => LostCoinsCount;

    public static int getTotalLostCoinsCount => TotalLostCoinsCount;

    public static void ChangeLostCoinsCount(int amount)
    {
        LostCoinsCount += amount;
        TotalLostCoinsCount += amount;
    }


    public static void ResetLostCoinsCount()
    {
        LostCoinsCount = 0;
    }

    public static void EndGame()
    {
        // The cast truncates: 7 coins on easy become 3, and 7 coins on hard become 14.
        CoinCount = (int)(CoinCount * _rewardMultiplier);
    }
}
