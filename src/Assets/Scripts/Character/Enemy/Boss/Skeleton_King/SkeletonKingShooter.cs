/*
 * Fires the boss's two projectile types at the carriage. The target point is read once in Start,
 * so later shots still aim where the carriage stood at that moment. Each shot asks Shooter for a
 * velocity toward that point using Stats.Accuracy. It then creates the projectile two units left
 * of and one unit above the boss, passing Stats.Damage and 20f.
 */
using UnityEngine;

namespace Character.Enemy.Boss.Skeleton_King
{
    public class SkeletonKingShooter : MonoBehaviour
    {
        #region Fields
        private Shooter _shooter;
        private Stats _stats;

        private Vector3 _projectileVelocity;
        private Vector3 _targetPosition;
        
        #endregion

        #region Unity Methods

        private void Awake()
        {
            _shooter = GetComponent<Shooter>();
            _stats = GetComponent<Stats>();
        }

        private void Start()
        {
            _targetPosition = ReferenceManager.carriage.transform.position;
        }

        #endregion

        #region Public Methods

        public void ShootSimple()
        {
            _projectileVelocity = _shooter.GetProjectileVelocityToTarget(_targetPosition, _stats.Accuracy);
            // The two-argument Vector3 constructor sets z to 0, not to the boss's z.
            SkeletonKingProjectile.CreateProjectile(gameObject,
                new Vector3(transform.position.x - 2, transform.position.y + 1), _projectileVelocity, _stats.Damage, 20f);
        }

        public void ShootSpear()
        {
            _projectileVelocity = _shooter.GetProjectileVelocityToTarget(_targetPosition, _stats.Accuracy);
            SkeletonKingSpearProjectile.CreateProjectile(gameObject,
                new Vector3(transform.position.x - 2, transform.position.y + 1), _projectileVelocity, _stats.Damage, 20f);
        }
        #endregion

    }
}
