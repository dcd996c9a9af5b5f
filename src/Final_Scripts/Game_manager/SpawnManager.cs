/*
 * Spawns enemies from a type name. SpawnEnemy turns the string into a prefab and passes it on.
 * Regular enemies go to SpawnAtOneOfLinesAndReturn, and the three portal types go to
 * SpawnAtOneOfPointsAndReturn. Both pick one object from their array at random and let that
 * object's ISpawner component place the instance. The shield and summoned hound bypass the
 * spawners entirely and are simply instantiated.
 */
using UnityEngine;

public class SpawnManager : MonoBehaviour
{
    // Enemies
    public GameObject zombie;
    public GameObject skeleton;
    public GameObject archerSkeleton;
    public GameObject skeletonHound;
    public GameObject zombieHound;
    public GameObject greenSkeleton;
    public GameObject greenSkeletonArcher;
    public GameObject zombieServant;
    public GameObject zombieGiant;
    public GameObject portal;
    public GameObject portalGreenSkeletons;
    public GameObject portalGreenSkeletonArchers;

    // Spawned by the Skeleton King, where their prefab stands
    public GameObject skeletonKingShield;
    public GameObject wildZombieHound2Summoned;

    // Each one with an ISpawner (SpawnPoint, SpawnLine)
    public GameObject[] spawnPoints;
    public GameObject[] spawnLines;

    // Enemy types are the keys of EndlessNextWave and AdditionalEnemiesCurse.enemyType
    public void SpawnEnemy(string enemyType)
    {
        // A name that matches no case falls to the default and spawns nothing, with no error or
        // log.
        switch (enemyType)
        {
            case "Zombie": SpawnZombie(); break;
            case "Skeleton": SpawnSkeleton(); break;
            case "ArcherSkeleton": SpawnArcherSkeleton(); break;
            case "SkeletonHound": SpawnSkeletonHound(); break;
            case "ZombieHound": SpawnZombieHound(); break;
            case "GreenSkeleton": SpawnGreenSkeleton(); break;
            case "GreenSkeletonArcher": SpawnGreenSkeletonArcher(); break;
            case "ZombieServant": SpawnZombieServant(); break;
            case "ZombieGiant": SpawnZombieGiant(); break;
            case "Portal": SpawnAtOneOfPointsAndReturn(portal); break;
            case "PortalGreenSkeletons": SpawnAtOneOfPointsAndReturn(portalGreenSkeletons); break;
            case "PortalGreenSkeletonArchers": SpawnAtOneOfPointsAndReturn(portalGreenSkeletonArchers); break;
            default: break;
        }
    }

    public void SpawnZombie()
    {
        SpawnAtOneOfLinesAndReturn(zombie);
    }

    public void SpawnSkeleton()
    {
        SpawnAtOneOfLinesAndReturn(skeleton);
    }

    public void SpawnArcherSkeleton()
    {
        SpawnAtOneOfLinesAndReturn(archerSkeleton);
    }

    public void SpawnSkeletonHound()
    {
        SpawnAtOneOfLinesAndReturn(skeletonHound);
    }

    public void SpawnZombieHound()
    {
        SpawnAtOneOfLinesAndReturn(zombieHound);
    }

    public void SpawnGreenSkeleton()
    {
        SpawnAtOneOfLinesAndReturn(greenSkeleton);
    }

    public void SpawnGreenSkeletonArcher()
    {
        SpawnAtOneOfLinesAndReturn(greenSkeletonArcher);
    }

    public void SpawnZombieServant()
    {
        SpawnAtOneOfLinesAndReturn(zombieServant);
    }

    public void SpawnZombieGiant()
    {
        SpawnAtOneOfLinesAndReturn(zombieGiant);
    }

    /// <summary>
    /// Returns the new instance to the caller. Instantiate with only a prefab keeps the prefab's
    /// own position and rotation.
    /// </summary>
    public GameObject SpawnSkeletonKingShield()
    {
        return Instantiate(skeletonKingShield);
    }

    public GameObject SpawnWildZombieHound2Summoned()
    {
        return Instantiate(wildZombieHound2Summoned);
    }

    /// <summary>
    /// Returns whatever the chosen spawner's Spawn returns. SpawnEnemy and the per-type methods
    /// discard it.
    /// </summary>
    public GameObject SpawnAtOneOfPointsAndReturn(GameObject prefab)
    {
        return RandomSpawner(spawnPoints).Spawn(prefab);
    }

    public GameObject SpawnAtOneOfLinesAndReturn(GameObject prefab)
    {
        return RandomSpawner(spawnLines).Spawn(prefab);
    }

    private ISpawner RandomSpawner(GameObject[] spawners)
    {
        // The int overload of Random.Range excludes its maximum, so with 3 objects the index is 0,
        // 1 or 2, each equally likely. The chosen object must carry an ISpawner, and the array
        // must not be empty, because Range(0, 0) returns 0 and indexing an empty array throws.
        return spawners[Random.Range(0, spawners.Length)].GetComponent<ISpawner>();
    }
}
