/*
 * Stands for the shield lying on the ground. It sets 5000 health in its Stats, plays a hit
 * animation and the shield hit effect when struck, and on Kill plays a death animation and hides
 * its Shield; Hit itself never changes the health value.
 */
using UnityEngine;

namespace Character.Enemy.Boss.Armored_Skeleton
{
    public class ArmoredSkeletonShieldDropped : MonoBehaviour, IHitable, IKillable
    {
        private Stats _stats;
        private Animator _anim;
        public GameObject Shield;
        private BossShield _bossShield;
        private readonly int _dieTrigger = Animator.StringToHash("Die");
        private readonly int _hitTrigger = Animator.StringToHash("Hit");

        private void Awake()
        {
            _stats = GetComponent<Stats>();
            _anim = GetComponent<Animator>();
            _stats.Health = 5000;
            _stats.EnsureHealthMultiplier();
        }

        private void Start()
        {
            // Read in Start, so Shield must be assigned in the inspector before the first frame.
            _bossShield = Shield.GetComponent<BossShield>();
        }

        public void Kill(GameObject killer)
        {
            _anim.SetTrigger(_dieTrigger);
            Shield.SetActive(false);
        }

        public void Hit(int damage, GameObject attacker)
        {
            _anim.SetTrigger(_hitTrigger);
            _bossShield.TriggerHitEffect();
        }
    }
}
