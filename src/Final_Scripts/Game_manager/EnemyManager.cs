/*
 * Counts live and killed enemies in static fields shared across the game. Each scene load clears
 * the live count and the per-scene kill count. The total kill count stays until ResetTotalCount is
 * called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemyManager : MonoBehaviour
{
    private static int EnemyCount = 0;
    private static int KilledEnemies = 0;
    private static int TotalKilledEnemies = 0;

    private void Awake()
    {
        SceneManager.sceneLoaded += SceneLoaded;
    }

    private void SceneLoaded(Scene scene, LoadSceneMode m)
    {
        ResetCount();
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= SceneLoaded;
    }

    public static int getEnemyCount => EnemyCount;

    public static void IncreaseCount()
    {
        EnemyCount += 1;
    }

    /// <summary>
    /// Each decrease counts as a kill in both the per-scene tally and the total tally.
    /// </summary>
    public static void DecreaseCount()
    {
        EnemyCount -= 1;
        KilledEnemies += 1;
        TotalKilledEnemies += 1;
    }

    public static void ResetCount()
    {
        EnemyCount = 0;
        KilledEnemies = 0;
    }

    public static void ResetTotalCount()
    {
        TotalKilledEnemies = 0;
    }

    public static int getKilledEnemies => KilledEnemies;

    public static int getTotalKilledEnemies => TotalKilledEnemies;
}
