/*
 * Spawns the Skeleton King's minions. Green skeletons come from coroutines that alternate one
 * melee and one archer with a 0.3 second wait between them. They appear either at a randomly
 * chosen one of three spawn points or through the SpawnManager's own skeleton methods. Zombie
 * servants and giants all spawn immediately in a single call. The spawn-point ISpawner components
 * are looked up in Awake and the SpawnManager in Start.
 */
using System.Collections;
using UnityEngine;

namespace Character.Enemy.Boss.Skeleton_King
{
    public class SkeletonKingSpawnGreen : MonoBehaviour
    {
        #region Fields
        private SpawnManager _spawnManager;

        /// <summary>
        /// The wait sits between a melee spawn and the archer spawn of the same pass. Nothing waits
        /// between passes.
        /// </summary>
        private float _eachSpawnDelay = .3f;
        
        public GameObject GreenSkeletonPrefab;
        public GameObject GreenSkeletonArcherPrefab;

        public GameObject SpawnPointBack;
        public GameObject SpawnPointMiddle;
        public GameObject SpawnPointFront;

        /// <summary>
        /// Slots are filled in back, middle, front order. GetComponent puts null in a slot whose
        /// object has no ISpawner.
        /// </summary>
        private readonly ISpawner[] _pointSpawners = new ISpawner[3];
        
        /// <summary>
        /// Every read draws a fresh index from 0 to 2, because the integer Random.Range excludes
        /// its upper bound, so consecutive spawns can land at different points.
        /// </summary>
        private ISpawner RandomPointSpawner => _pointSpawners[Random.Range(0,_pointSpawners.Length)];
        
        #endregion

        #region Unity Methods

        private void Awake()
        {
            _pointSpawners[0] = SpawnPointBack.GetComponent<ISpawner>();
            _pointSpawners[1] = SpawnPointMiddle.GetComponent<ISpawner>();
            _pointSpawners[2] = SpawnPointFront.GetComponent<ISpawner>();
        }

        private void Start()
        {
            _spawnManager = ReferenceManager.spawnManager;
        }

        #endregion

        #region Public Methods

        public void SpawnGreenSkeletons(int melee, int archers)
        {
            StartCoroutine(SpawnGreenSkeletonsJob(melee, archers));
        }
        
        private IEnumerator SpawnGreenSkeletonsJob(int melee, int archers)
        {
            // Example with 2 melee and 1 archer: melee, wait, archer, melee, wait, then the loop
            // ends. With 0 melee, each pass still waits before its archer. Zero or negative counts
            // never enter the loop.
            while (melee>0 || archers>0)
            {
                if (melee > 0)
                {
                    RandomPointSpawner.Spawn(GreenSkeletonPrefab);
                    melee--;
                }
                yield return new WaitForSeconds(_eachSpawnDelay);
                if (archers > 0)
                {
                    RandomPointSpawner.Spawn(GreenSkeletonArcherPrefab);
                    archers--;
                }
            }
        }
        
        public void SpawnGreenSkeletonsUsingNormalSpawners(int melee, int archers)
        {
            StartCoroutine(SpawnGreenSkeletonsJobToNormalSpawners(melee, archers));
        }
        
        private IEnumerator SpawnGreenSkeletonsJobToNormalSpawners(int melee, int archers)
        {
            // Same pacing as SpawnGreenSkeletonsJob; only the spawn source differs.
            while (melee>0 || archers>0)
            {
                if (melee > 0)
                {
                    _spawnManager.SpawnGreenSkeleton();
                    melee--;
                }
                yield return new WaitForSeconds(_eachSpawnDelay);
                if (archers > 0)
                {
                    _spawnManager.SpawnGreenSkeletonArcher();
                    archers--;
                }
            }
        }

        /// <summary>
        /// Negative counts spawn nothing, because neither loop runs.
        /// </summary>
        public void SpawnZombieServants(int small, int big)
        {
            for (var i = 0; i < small; i++)
            {
                _spawnManager.SpawnZombieServant();
            }

            for (var i = 0; i < big; i++)
            {
                _spawnManager.SpawnZombieGiant();
            }
        }
        #endregion

    }
}
