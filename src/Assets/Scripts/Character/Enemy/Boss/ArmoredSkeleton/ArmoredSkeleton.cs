/*
 * Runs an armored skeleton boss through one fixed scripted sequence driven by the Start coroutine.
 * The boss walks to a shield drop spot and drops its shield, then charges the carriage until
 * health falls to 15000. It then drops its sword, walks back and picks the shield up, and finally
 * advances on the carriage with shield attacks. Every incoming hit goes through Hit, which scales
 * damage down while _shieldOn is set and hands death over to ActivateAction.Kill. The phase
 * coroutines, Attack, EnableShieldAfterAttack and ReduceDamage all read or write _shieldOn
 * together with the Shield object's active state.
 */
using UnityEngine;
using System.Collections;

namespace Character.Enemy.Boss.Armored_Skeleton
{
    [RequireComponent(typeof(Stats))]
    public class ArmoredSkeleton : MonoBehaviour, IAttackable, IHitable, IKillable
    {
        private Stats _stats;
        private Animator _anim;
        private EnemyTarget _enemyTarget;
        /// <summary>
        /// Instantiated once in Awake and kept hidden; the drop and pick phases show and hide that
        /// single instance instead of spawning new ones.
        /// </summary>
        public GameObject DropppedShieldPrefab;
        /// <summary>
        /// Must carry a BossShield component, which Awake reads; its active state is kept in step
        /// with _shieldOn.
        /// </summary>
        public GameObject Shield;
        private GameObject _shieldDropLocation;
        private GameObject _dropppedShield;
        private BossShield _bossShield;
        private ArmoredSkeletonSummonSkeletons _armoredSkeletonSummonSkeletons;

        /// <summary>
        /// Stays false until PickShield sets it; from then on each Attack lowers the raised shield
        /// for a moment.
        /// </summary>
        private bool _shieldAttack;

        private AudioSourceSoundsManager _soundsManager;
        public AudioClip SoundOnAttack;
        public AudioClip SoundOnDie;

        private readonly int _dieTrigger = Animator.StringToHash("Die");
        private readonly int _attackAnimationTrigger = Animator.StringToHash("Attack");
        private readonly int _dropShieldAnimationTrigger = Animator.StringToHash("DropShield");
        private readonly int _dropSwordAnimationTrigger = Animator.StringToHash("DropSword");
        private readonly int _pickShieldAnimationTrigger = Animator.StringToHash("PickShield");
        private readonly int _deadBoolean = Animator.StringToHash("Dead");

        /// <summary>
        /// True at spawn because the boss starts out carrying its shield.
        /// </summary>
        private bool _shieldOn = true;

        /// <summary>
        /// Fraction of damage taken while shielded: 0.9 by default, 0.7 on normal and 0.4 on hard
        /// (set in Start).
        /// </summary>
        private float _damageReceivingWithShield = 0.9f;

        private void Awake()
        {
            _stats = GetComponent<Stats>();
            _stats.EnsureHealthMultiplier();
            _anim = GetComponent<Animator>();
            _enemyTarget = GetComponent<EnemyTarget>();
            _armoredSkeletonSummonSkeletons = GetComponent<ArmoredSkeletonSummonSkeletons>();
            // The sword phase ends at 15000, half of this value.
            _stats.Health = 30000;
            _stats.Speed = 50;
            _stats.Damage = 1;
            _stats.Range = 2.4f;
            _stats.AttackRate = 0.5f;
            _stats.Accuracy = 1;
            _stats.Boss = true;
            _bossShield = Shield.GetComponent<BossShield>();
            // Created here so the dropped shield already exists when Start's sequence first shows
            // it.
            _dropppedShield = Instantiate(DropppedShieldPrefab);
            _dropppedShield.SetActive(false);
        }

        /// <summary>
        /// Each phase is awaited in turn, so the order below is the fight order; the sequence runs
        /// once and does not loop.
        /// </summary>
        private IEnumerator Start()
        {
            EnemyManager.IncreaseCount();
            _soundsManager = ReferenceManager.bossSoundsManager;
            // Any difficulty string other than these two keeps the Awake defaults.
            if (GameDifficultiesService.Current == "normal")
            {
                _damageReceivingWithShield = 0.7f;
                _stats.Damage = 2;
            }
                
            if (GameDifficultiesService.Current == "hard")
            {
                _damageReceivingWithShield = 0.4f;
                _stats.Damage = 2;
            }
                
            _shieldDropLocation = ReferenceManager.armoredSkeletonShieldDropLocationObject;
            yield return new WaitForEndOfFrame();
            yield return GoToShieldDropLocation();
            yield return DropShield();
            yield return GoForASwordKill();
            yield return LoseArm();
            yield return GoToShieldDropLocation();
            yield return PickShield();
            yield return GoForAShieldKill();
        }

        private IEnumerator GoToShieldDropLocation()
        {
            _enemyTarget.target = _shieldDropLocation;
            // Polls every frame with no timeout, so the sequence waits here for as long as
            // EnemyTarget does not report arrival.
            while (!_enemyTarget.isReached)
            {
                yield return new WaitForEndOfFrame();
            }
        }

        private IEnumerator DropShield()
        {
            _anim.SetTrigger(_dropShieldAnimationTrigger);
            // The one-second wait lets the drop animation play before the carried shield is
            // swapped for the ground one.
            yield return new WaitForSeconds(1f);
            _dropppedShield.SetActive(true);
            Shield.SetActive(false);
            _shieldOn = false;
        }

        private IEnumerator GoForASwordKill()
        {
            _stats.Speed = 200;
            _enemyTarget.target = ReferenceManager.carriage;

            // Ends once health is at or below 15000; while unshielded, damage in this phase is not
            // reduced.
            while (_stats.Health > 15000)
            {
                yield return new WaitForEndOfFrame();
            }
        }

        private IEnumerator LoseArm()
        {
            _anim.SetTrigger(_dropSwordAnimationTrigger);
            yield return new WaitForSeconds(1.2f);
            _stats.Speed = 125;
            _stats.Range = 0.35f;
        }

        private IEnumerator PickShield()
        {
            _anim.SetTrigger(_pickShieldAnimationTrigger);
            yield return new WaitForSeconds(0.5f);
            _dropppedShield.SetActive(false);
            Shield.SetActive(true);
            _shieldOn = true;
            // 3.4 / 2 gives a range of 1.7.
            _stats.Range = 3.4f / 2f;
            _shieldAttack = true;
        }

        private IEnumerator GoForAShieldKill()
        {
            _stats.Speed = 50;
            _stats.AttackRate = 0.3f;
            _enemyTarget.target = ReferenceManager.carriage;
            // Returns after one frame, but the carriage target stays set, so the boss keeps
            // advancing until it dies.
            yield return null;
        }

        private void Update()
        {
            // isCasting mirrors whether the current base-layer animator state has the "Casting"
            // tag.
            _stats.isCasting = _anim.GetCurrentAnimatorStateInfo(0).IsTag("Casting");
        }

        public void Attack()
        {
            _anim.SetTrigger(_attackAnimationTrigger);
             
            // Only in the final phase and only while the shield is up: the shield hides, and the
            // hit is taken unreduced until the shield comes back 1.1 s later.
            if (_shieldOn && _shieldAttack == true)
            {
                _shieldOn = false;
                Shield.SetActive(false);
                Invoke(nameof(EnableShieldAfterAttack), 1.1f);
            }
        }

        public void OnAttackAnimationTrigger()
        {
            _soundsManager.PlayOneShot(SoundOnAttack);
        }

        private void EnableShieldAfterAttack()
        {
            // Re-checks the state so a shield that is already visible, or shield attacks that are
            // no longer enabled, are left alone.
            if (Shield.activeSelf == false && _shieldAttack == true)
            {
                _shieldOn = true;
                Shield.SetActive(true);
            }
        }

        public void Kill(GameObject killer)
        {
            _anim.SetBool(_deadBoolean, true);
            _anim.SetTrigger(_dieTrigger);
            // Cancels a pending re-enable so the shield cannot reappear on the dying boss.
            CancelInvoke(nameof(EnableShieldAfterAttack));
            _dropppedShield.SetActive(false);
            Shield.SetActive(false);
            _armoredSkeletonSummonSkeletons.Disable();
            EnemyManager.DecreaseCount();
            // The random 3 to 5 second delay leaves time for the death animation.
            Destroy(gameObject, Random.Range(3f, 5f));
            CoinManager.IncreaseCount(1500);
        }

        public void OnDieAnimationTrigger()
        {
            _soundsManager.PlayOneShot(SoundOnDie);
        }

        public void Hit(int damage, GameObject attacker)
        {
            // BossShield only shows an effect while its own object is active, so hits taken during
            // the shield-down moments show none.
            _bossShield.TriggerHitEffect();
            _stats._Health -= ReduceDamage(damage);

            // The isDead check makes the kill fire once, even if more hits land after health
            // reaches zero.
            if (_stats.Health <= 0 && !_stats.isDead)
            {
                ActivateAction.Kill(gameObject, attacker);
                _stats.isDead = true;
            }
        }

        private int ReduceDamage(int damage)
        {
            if (_shieldOn == false)
                return damage;

            // The cast truncates toward zero: a 1-damage hit times 0.9 gives 0.9, which becomes 0,
            // so single-point hits do nothing while shielded; 100 damage on hard becomes 40.
            return (int) (damage * _damageReceivingWithShield);
        }
    }
}
