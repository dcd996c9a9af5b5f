/*
 * Runs enemy waves. StartNextWave counts up the wave number, takes a type-to-count table from
 * EndlessNextWave, halves it on easy difficulty and starts a SpawnWave coroutine. Boss waves
 * instantiate the boss and run SpawnWave with an empty table. SpawnWave merges in the enemies
 * queued by AddToAdditionalWave and empties that queue. It then spawns the whole list in random
 * order through the shared SpawnManager, pausing between spawns. allEnemiesSpawned is false from a
 * wave's start until one frame after its last spawn, and bossWave stays true until EndWave or the
 * next regular wave.
 */
using System.Collections;
using System.Collections.Generic;
using Game.GameTypes.EndlessGame;
using UnityEngine;

public class WaveManager : MonoBehaviour
{
    // The map's bosses, spawned where their prefab stands
    public GameObject necromancer;
    public GameObject zombieLord;
    public GameObject wildZombieHound;
    public GameObject armoredSkeleton;
    public GameObject skeletonKing;

    [HideInInspector] public bool bossWave = false;

    private int waveNumber = 0;
    /// <summary>
    /// Starts true, so before the first wave anything polling it sees "all spawned".
    /// </summary>
    private bool allEnemiesSpawned = true;
    /// <summary>
    /// Counts per enemy type accumulate here until the next SpawnWave, boss or regular, consumes
    /// and clears them.
    /// </summary>
    private Dictionary<string, int> additionalWave = new Dictionary<string, int>();

    /// <summary>
    /// Bounds in seconds for the pause after each spawn, drawn with the float overload of
    /// Random.Range, which can return either end.
    /// </summary>
    private float minSpawnDelay = 0.1f;
    private float maxSpawnDelay = 0.5f;

    public int GetWaveNumber()
    {
        return waveNumber;
    }

    public bool IsAllEnemiesSpawned()
    {
        return allEnemiesSpawned;
    }

    public void EndWave()
    {
        bossWave = false;
    }

    // Enemies added by curses join the next wave
    public void AddToAdditionalWave(string enemyType, int amount)
    {
        // The first call for a type sets its count and later calls add to it, so 2 and then 3
        // queue 5.
        if (additionalWave.ContainsKey(enemyType))
        {
            additionalWave[enemyType] += amount;
        }
        else
        {
            additionalWave[enemyType] = amount;
        }
    }

    public void StartNextWave()
    {
        waveNumber++;
        bossWave = false;
        allEnemiesSpawned = false;

        Dictionary<string, int> nextWave = EndlessNextWave.NextWave(waveNumber);
        if (GameDifficultiesService.Current == "easy")
        {
            // 2x less enemies
            foreach (string enemyType in new List<string>(nextWave.Keys))
            {
                // Integer halving rounds up: 5 becomes 3, 1 stays 1 and 0 stays 0, so no type that
                // had an enemy drops out. Enemies queued by curses are added later in SpawnWave
                // and are not halved.
                nextWave[enemyType] = (nextWave[enemyType] + 1) / 2;
            }
        }

        StartCoroutine(SpawnWave(nextWave));
    }

    public void StartNecromancerWave()
    {
        StartBossWave(necromancer);
    }

    public void StartZombieLordWave()
    {
        StartBossWave(zombieLord);
    }

    public void StartWildZombieHoundWave()
    {
        StartBossWave(wildZombieHound);
    }

    public void StartArmoredSkeletonWave()
    {
        StartBossWave(armoredSkeleton);
    }

    public void StartSkeletonKingWave()
    {
        StartBossWave(skeletonKing);
    }

    private void StartBossWave(GameObject boss)
    {
        bossWave = true;
        allEnemiesSpawned = false;

        Instantiate(boss);

        // Running SpawnWave with an empty table still spawns any curse-queued enemies alongside
        // the boss. It also returns allEnemiesSpawned to true.
        StartCoroutine(SpawnWave(new Dictionary<string, int>()));
    }

    private IEnumerator SpawnWave(Dictionary<string, int> wave)
    {
        List<string> enemies = new List<string>();
        // Each type appears once per enemy, so {Zombie: 2, Skeleton: 1} gives Zombie, Zombie,
        // Skeleton. A count of zero or below adds nothing.
        AddEnemies(enemies, wave);
        AddEnemies(enemies, additionalWave);
        additionalWave.Clear();

        SpawnManager spawnManager = ReferenceManager.spawnManager;
        while (enemies.Count > 0)
        {
            // Drawing a random remaining index and removing it spawns the list in shuffled order,
            // with no type favoured.
            int index = Random.Range(0, enemies.Count);
            spawnManager.SpawnEnemy(enemies[index]);
            enemies.RemoveAt(index);

            // A pause follows every spawn, including the last one.
            yield return new WaitForSeconds(Random.Range(minSpawnDelay, maxSpawnDelay));
        }

        // Spawned enemies count themselves on their Start, a frame later
        yield return null;
        allEnemiesSpawned = true;
    }

    private void AddEnemies(List<string> enemies, Dictionary<string, int> wave)
    {
        foreach (KeyValuePair<string, int> enemyType in wave)
        {
            for (int i = 0; i < enemyType.Value; i++)
            {
                enemies.Add(enemyType.Key);
            }
        }
    }
}
