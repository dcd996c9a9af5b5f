/*
 * Spawns the Skeleton King's shield enemy through the SpawnManager, keeps its SkeletonKingShield
 * component, and forwards activation and destruction to it. SpawnShield must run before
 * ActivateShield, which has no null check. DestroyShield returns quietly when nothing has been
 * spawned.
 */
using UnityEngine;

namespace Character.Enemy.Boss.Skeleton_King
{
    public class SkeletonKingShieldSpawner : MonoBehaviour
    {
        #region Fields
        
        private SpawnManager _spawnManager;
        private SkeletonKingShield _skeletonKingShield;
        
        #endregion

        #region Unity Methods

        private void Start()
        {
            _spawnManager = ReferenceManager.spawnManager;
        }

        #endregion

        #region Public Methods

        public void SpawnShield()
        {
            var shieldGameObject = _spawnManager.SpawnSkeletonKingShield();
            _skeletonKingShield = shieldGameObject.GetComponent<SkeletonKingShield>();
        }

        public void ActivateShield()
        {
            _skeletonKingShield.ToSecondForm();
        }

        public void DestroyShield()
        {
            // Unity's overloaded equality also treats a destroyed component as null.
            if (_skeletonKingShield == null)
            {
                return;
            }
            _skeletonKingShield.DestroyShield();
        }
        
        #endregion

    }
}
