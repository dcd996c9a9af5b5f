/*
 * Controls a summoned hound that fights like the Wild Zombie Hound boss but dies in place. Awake
 * sets 10000 base health and the other stats, and Start adds 2500 or 5000 health on normal or hard
 * and sets the values for its single enraged phase. AttackCarriage switches to that phase once
 * health is at or below 5000. Howl runs the WildZombieHoundHowl2Crap attack with the same
 * stun-and-untargetable sequence as the boss. Kill plays the death animation and sound, disables
 * the summon and bloody components, adds 200 coins, lowers the enemy count and destroys the object
 * after five seconds.
 */
using UnityEngine;

namespace Character.Enemy.Boss.Wild_Zombie_Hound
{
    [RequireComponent(typeof(Stats))]
    public class WildZombieHound2Summoned : MonoBehaviour, IAttackable, IKillable
    {
        #region Fields
        private Stats _stats;
        private Animator _anim;

        private WildZombieHoundSummonWhileRunning _wildZombieHoundSummonWhileRunning;
        private WildZombieHoundBloodyOne _wildZombieHoundBloodyOne;
        private WildZombieHoundHowl2Crap _wildZombieHoundHowl;
        
        private bool _isDead;
        
        private AudioSourceSoundsManager _soundsManager;
        public AudioClip DieSound;

        private readonly int _dieTrigger = Animator.StringToHash("Die");
        private readonly int _attackAnimationTrigger = Animator.StringToHash("Attack");
        private readonly int _resetAnimationTrigger = Animator.StringToHash("Reset");
        private readonly int _howlAnimationTrigger = Animator.StringToHash("Howl");
        private readonly int _deadBoolean = Animator.StringToHash("Dead");
        /// <summary>
        /// Damage and attack rate applied at or below 5000 health. Start sets them again for normal
        /// and hard.
        /// </summary>
        private int _moreDamage1 = 2;
        private float _moreAttackRate1 = 0.6f;
        #endregion
        
        #region Unity Methods
        private void Awake()
        {
            _wildZombieHoundSummonWhileRunning = GetComponent<WildZombieHoundSummonWhileRunning>();
            _wildZombieHoundBloodyOne = GetComponent<WildZombieHoundBloodyOne>();
            _wildZombieHoundHowl = GetComponent<WildZombieHoundHowl2Crap>();
            _stats = GetComponent<Stats>();
            _stats.EnsureHealthMultiplier();
            _anim = GetComponent<Animator>();
            _stats.Health = 10000;
            _stats.Speed = 350;
            _stats.Damage = 1;
            _stats.Range = 2.4f;
            _stats.AttackRate = .5f;
            _stats.Accuracy = 1;
        }

        private void Start()
        {
            EnemyManager.IncreaseCount();
            // Kill needs this reference to play DieSound.
            _soundsManager = ReferenceManager.bossSoundsManager;
            if (GameDifficultiesService.Current == "normal")
            {
                // The bonus is added on top of the health set in Awake. The normal branch then
                // sets the phase values to their defaults again.
                _stats._Health += 2500;
                _moreDamage1 = 2;
                _moreAttackRate1 = 0.6f;
            }

            if (GameDifficultiesService.Current == "hard")
            {
                _stats._Health += 5000;
                _moreDamage1 = 3;
                _moreAttackRate1 = 0.8f;
            }
        }

        private void Update()
        {
            _stats.isCasting = _anim.GetCurrentAnimatorStateInfo(0).IsTag("Casting");
        }
        #endregion

        #region Public Methods

        public void Attack()
        {
            _anim.SetTrigger(_attackAnimationTrigger);
        }
        
        public void Kill(GameObject killer)
        {
            // Without this guard, a second Kill would add the coins and lower the enemy count
            // again.
            if (_isDead)
            {
                return;
            }

            _isDead = true;
            _anim.SetBool(_deadBoolean, true);
            _anim.SetTrigger(_dieTrigger);
            _wildZombieHoundSummonWhileRunning.Disable();
            _wildZombieHoundBloodyOne.Disable();
            _soundsManager.PlayOneShot(DieSound);
            CoinManager.IncreaseCount(200);
            EnemyManager.DecreaseCount();
            Destroy(gameObject, 5f);
        }
        
        public void AttackCarriage()
        {
            if (_stats.isDead)
            {
                return;
            }
                
            _stats.isStunned = false;
            // Example on hard: starting from 15000 health, about 10000 damage is needed before the
            // phase switches to damage 3 and rate 0.8. There is only this one threshold.
            if (_stats.Health <= 5000)
            {
                _stats.Damage = _moreDamage1;
                _stats.AttackRate = _moreAttackRate1;
            }
            
            _wildZombieHoundBloodyOne.Enable();
        }

        public void Howl()
        {
            if (_stats.isDead)
            {
                return;
            }
            _stats.isStunned = true;
            _anim.SetTrigger(_howlAnimationTrigger);
            StartCoroutine(StartHowlAttack());
        }
        #endregion
        
        #region Private Methods
        private System.Collections.IEnumerator StartHowlAttack()
        {
            _stats.isTargetable = false;
            yield return _wildZombieHoundHowl.StartAttack();
            // _isDead is set by Kill. A hound killed during the howl stays untargetable and does
            // not resume attacking.
            if (_isDead) yield break;
            if (!_stats.isDead)
            {
                _anim.SetTrigger(_resetAnimationTrigger);    
            }
            _stats.isTargetable = true;
            AttackCarriage();
        }
        #endregion
        
   }
}
