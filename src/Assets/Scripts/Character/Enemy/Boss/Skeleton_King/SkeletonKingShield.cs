/*
 * Drives a separate shield enemy that starts with 10000 health, cannot be targeted and has its
 * shield visual hidden. ToSecondForm plays the "To2nd" transition, makes it targetable and shows
 * the shield. After that, Hit plays the hit effect but never changes health here. DestroyShield
 * forces a living shield down to 1 health and plays the die animation, then schedules the object's
 * destruction after two seconds whether or not it was alive.
 */
using UnityEngine;

namespace Character.Enemy.Boss.Skeleton_King
{
    public class SkeletonKingShield : MonoBehaviour, IHitable, IKillable
    {
        #region Fields
        
        private Stats _stats;
        private Animator _anim;

        public GameObject Shield;
        private BossShield _bossShield;
        /// <summary>
        /// Set only by ToSecondForm. Until then Hit returns at once.
        /// </summary>
        private bool _activeForm;

        private readonly int _dieTrigger = Animator.StringToHash("Die");
        private readonly int _toSencondTrigger = Animator.StringToHash("To2nd");
        
        #endregion

        #region Unity Methods

        private void Awake()
        {
            _stats = GetComponent<Stats>();
            _anim = GetComponent<Animator>();
            // Health is assigned before EnsureHealthMultiplier runs, so the multiplier step sees
            // this base value.
            _stats.Health = 10000;
            _stats.EnsureHealthMultiplier();
            _stats.isTargetable = false;
            Shield.SetActive(false);
        }

        private void Start()
        {
            _bossShield = Shield.GetComponent<BossShield>();
        }
        #endregion

        #region Public Methods

        public void Kill(GameObject killer)
        {
            _anim.SetTrigger(_dieTrigger);
            Shield.SetActive(false);
        }

        public void Hit(int damage, GameObject attacker)
        {
            if (!_activeForm)
            {
                return;
            }
            _bossShield.TriggerHitEffect();
        }

        public void ToSecondForm()
        {
            _anim.SetTrigger(_toSencondTrigger);
            _stats.isTargetable = true;
            _activeForm = true;
            Shield.SetActive(true);
        }

        public void DestroyShield()
        {
            if (_stats.Health > 0 && !_stats.isDead)
            {
                // Health is set to 1 rather than 0, and the die animation is triggered directly.
                _stats._Health = 1;
                _anim.SetTrigger(_dieTrigger);
                Shield.SetActive(false);
            }

            Destroy(gameObject, 2f);
        }
        #endregion
    }
}
