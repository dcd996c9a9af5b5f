/*
 * Spawns repeated waves of melee and archer skeletons on two spawner lines while the armored
 * skeleton is alive. Start applies the difficulty and launches a coroutine that waits, spawns a
 * wave and waits again, looping until Disable, which the boss calls from Kill, clears _active.
 */
using System.Collections;
using UnityEngine;

namespace Character.Enemy.Boss.Armored_Skeleton
{
    public class ArmoredSkeletonSummonSkeletons : MonoBehaviour
    {
        public GameObject Skeleton;
        public GameObject ArcherSkeleton;
        /// <summary>
        /// Both spawner objects must carry a component implementing ISpawner; Awake looks them up.
        /// </summary>
        public GameObject BackLineSpawnerObject;
        public GameObject MiddleLineSpawnerObject;
        private ISpawner _backLine;
        private ISpawner _middleLine;
        
        private bool _active = true;

        private int _skeletonCount = 4;
        private int _archersCount = 3;
        
        /// <summary>
        /// Seconds waited both before and after each wave, so waves come every two intervals: 24 s
        /// by default, 14 s on normal and 12 s on hard, where the later assignments in Start are
        /// the ones that take effect.
        /// </summary>
        private int _timeInterval = 12;

        private void Awake()
        {
            _backLine = BackLineSpawnerObject.GetComponent<ISpawner>();
            _middleLine = MiddleLineSpawnerObject.GetComponent<ISpawner>();
        }

        private void Start()
        {
            if (GameDifficultiesService.Current == "normal")
            {
                _timeInterval = 10;
                _skeletonCount = 5;
                _archersCount = 4;
                _timeInterval = 7;
            }

            if (GameDifficultiesService.Current == "hard")
            {
                _timeInterval = 8;
                _skeletonCount = 6;
                _archersCount = 5;
                _timeInterval = 6;
            }

            StartCoroutine(StartSpawning());
        }

        public IEnumerator StartSpawning()
        {
            while (_active)
            {
                yield return new WaitForSeconds(_timeInterval);
                // Re-checked after the wait so that no wave spawns when Disable was called during
                // it.
                if (_active) Activate();
                yield return new WaitForSeconds(_timeInterval);
            }
        }

        public void Activate()
        {
            // Each iteration spawns on both lines, so one wave holds twice the counts: 8 skeletons
            // and 6 archers by default.
            for (var i = 0; i < _skeletonCount; i++)
            {
                _backLine.Spawn(Skeleton);
                _middleLine.Spawn(Skeleton);
            }

            for (var i = 0; i < _archersCount; i++)
            {
                _backLine.Spawn(ArcherSkeleton);
                _middleLine.Spawn(ArcherSkeleton);
            }
        }

        public void Disable()
        {
            _active = false;
        }
    }
}
