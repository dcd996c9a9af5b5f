/*
 * Applies hits to the boss's shared Stats and scales the damage down while the shield is on. The
 * fraction of damage that gets through starts at 0.75, and Start lowers it to 0.55 on normal and
 * 0.35 on hard. Hit plays the shield's hit effect and subtracts the reduced damage. Once health
 * reaches zero, Hit calls the kill action, makes the boss untargetable and turns the shield off.
 * Kill sets a dead flag so that EnableShield can no longer turn the shield back on.
 */
using UnityEngine;

namespace Character.Enemy.Boss.Skeleton_King
{
    public class SkeletonKingHitAndShield : MonoBehaviour, IHitable, IKillable
    {
        #region Fields

        private Stats _stats;
        public GameObject Shield;
        private BossShield _bossShield;
        private bool _shieldOn;
        private AudioSourceSoundsManager _soundsManager;
        private bool _isDead;
        /// <summary>
        /// Fraction of incoming damage that still gets through while _shieldOn is true.
        /// </summary>
        private float _damageReceivingWithShield = 0.75f;

        #endregion

        #region Unity Methods

        private void Awake()
        {
            _stats = GetComponent<Stats>();
            _bossShield = Shield.GetComponent<BossShield>();
        }

        private void Start()
        {
            _soundsManager = ReferenceManager.bossSoundsManager;
            if (GameDifficultiesService.Current == "normal")
            {
                _damageReceivingWithShield = 0.55f;
            }

            if (GameDifficultiesService.Current == "hard")
            {
                _damageReceivingWithShield = 0.35f;
            }
        }

        #endregion

        #region Public Methods

        public void Hit(int damage, GameObject attacker)
        {
            // The hit effect plays on every hit, whether or not the shield is up.
            _bossShield.TriggerHitEffect();

            _stats._Health -= ReduceDamage(damage);
            if (_stats.Health <= 0 && !_stats.isDead)
            {
                ActivateAction.Kill(gameObject, attacker);
                _stats.isTargetable = false;
                DisableShield();
            }
        }

        public void EnableShield()
        {
            if (_isDead)
            {
                return;
            }

            Shield.SetActive(true);
            _shieldOn = true;
        }

        public void DisableShield()
        {
            Shield.SetActive(false);
            _shieldOn = false;
        }

        public void Kill(GameObject killer)
        {
            _isDead = true;
            DisableShield();
        }

        #endregion

        #region Private Methods

        private int ReduceDamage(int damage)
        {
            // The cast to int truncates. For example, 100 damage at 0.35 gives 35, and 2 damage at
            // 0.35 gives 0.
            return _shieldOn ? (int)(damage * _damageReceivingWithShield) : damage;
        }

        #endregion
    }
}
