/*
 * Controls the Wild Zombie Hound boss. Awake sets its base Stats, Start adjusts damage and the
 * later-phase values for difficulty, and Update copies the Animator's "Casting" tag into
 * Stats.isCasting every frame. Howl stuns the hound, makes it untargetable and waits for the howl
 * attack, then resets the animation and calls AttackCarriage. AttackCarriage raises damage and
 * attack rate once health falls to 20000, and again at 10000. Kill plays the death animation,
 * disables the summon and bloody components, adds 1250 coins and sends the hound walking to the
 * boss exit point, where it is counted out and destroyed.
 */
using System.Collections;
using UnityEngine;

namespace Character.Enemy.Boss.Wild_Zombie_Hound
{
    [RequireComponent(typeof(Stats))]
    public class WildZombieHound : MonoBehaviour, IAttackable, IKillable
    {
        #region Fields
        private Stats _stats;
        private Animator _anim;
        private EnemyTarget _enemyTarget;

        private WildZombieHoundSummonWhileRunning _wildZombieHoundSummonWhileRunning;
        private WildZombieHoundBloodyOne _wildZombieHoundBloodyOne;
        private WildZombieHoundHowl _wildZombieHoundHowl;

        private GameObject _exitPoint;
        
        private bool _isDead;

        private readonly int _dieTrigger = Animator.StringToHash("Die");
        private readonly int _attackAnimationTrigger = Animator.StringToHash("Attack");
        private readonly int _resetAnimationTrigger = Animator.StringToHash("Reset");
        private readonly int _howlAnimationTrigger = Animator.StringToHash("Howl");
        private readonly int _deadBoolean = Animator.StringToHash("Dead");

        /// <summary>
        /// The values with suffix 1 apply at 20000 health or less, and those with suffix 2 at 10000
        /// or less. Start replaces them on normal and hard.
        /// </summary>
        private int _moreDamage1 = 2;
        private int _moreDamage2 = 2;

        private float _moreAttackRate1 = 0.6f;
        private float _moreAttackRate2 = 0.7f;
        #endregion
        
        #region Unity Methods
        private void Awake()
        {
            _wildZombieHoundSummonWhileRunning = GetComponent<WildZombieHoundSummonWhileRunning>();
            _wildZombieHoundBloodyOne = GetComponent<WildZombieHoundBloodyOne>();
            _wildZombieHoundHowl = GetComponent<WildZombieHoundHowl>();
            _stats = GetComponent<Stats>();
            _stats.EnsureHealthMultiplier();
            _anim = GetComponent<Animator>();
            _enemyTarget = GetComponent<EnemyTarget>();
            _stats.Health = 30000;
            _stats.Speed = 350;
            _stats.Damage = 1;
            _stats.Range = 2.4f;
            _stats.AttackRate = .5f;
            _stats.Accuracy = 1;
            _stats.Boss = true;
        }

        private void Start()
        {
            // The enemy count is raised here and lowered only when the hound reaches the exit in
            // GoToExit.
            EnemyManager.IncreaseCount();
            if (GameDifficultiesService.Current == "normal")
            {
                _stats.Damage = 2;
                _moreDamage1 = 3;
                _moreDamage2 = 3;

                _moreAttackRate1 = 0.75f;
                _moreAttackRate2 = 1f;
            }

            if (GameDifficultiesService.Current == "hard")
            {
                _stats.Damage = 2;
                _moreDamage1 = 3;
                _moreDamage2 = 4;

                _moreAttackRate1 = 0.9f;
                _moreAttackRate2 = 1.25f;
            }
            _exitPoint =ReferenceManager.exitPointForBosses;
        }

        private void Update()
        { 
            // Read from layer 0 each frame, so isCasting follows the animator state exactly.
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
            // A second Kill would restart the exit walk and add the coins again.
            if (_isDead)
            {
                return;
            }

            _isDead = true;
            _anim.SetBool(_deadBoolean, true);
            _anim.SetTrigger(_dieTrigger);
            _wildZombieHoundSummonWhileRunning.Disable();
            _wildZombieHoundBloodyOne.Disable();
            
            StartCoroutine(GoToExit());
            CoinManager.IncreaseCount(1250);
        }
        
        public void AttackCarriage()
        {
            if (_stats.isDead)
            {
                return;
            }
                
            _stats.isStunned = false;
            // Both checks run in order, so at 10000 or less the second phase overwrites the first.
            // Example on hard: 15000 health gives damage 3 and rate 0.9, and 8000 gives 4 and
            // 1.25. Health above 20000 leaves the values as they were; they are never lowered
            // back.
            if (_stats.Health <= 20000)
            {
                _stats.Damage = _moreDamage1;
                _stats.AttackRate = _moreAttackRate1;
            }
            if (_stats.Health <= 10000)
            {
                _stats.Damage = _moreDamage2;
                _stats.AttackRate = _moreAttackRate2;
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
        private IEnumerator GoToExit()
        {
            // The hound turns toward the exit, cannot be targeted and stays stunned for 1.5
            // seconds before it starts walking.
            _enemyTarget.target = _exitPoint;
            _stats.isTargetable = false;
            _stats.isStunned = true;
            
            yield return new WaitForSeconds(1.5f);
            
            _stats.isStunned = false;
            // isDead is reset to false on every frame of the walk. It becomes true only once
            // EnemyTarget reports the exit reached, after which the count drops and the object is
            // destroyed a second later.
            while (!_enemyTarget.isReached)
            {
                _stats.isDead = false;
                yield return new WaitForEndOfFrame();
            }
            _stats.isStunned = true;
            _stats.isDead = true;
            EnemyManager.DecreaseCount();
            Destroy(gameObject,1);
        }
        
        private IEnumerator StartHowlAttack()
        {
            _stats.isTargetable = false;
            // The coroutine resumes only after the howl's StartAttack has completed.
            yield return _wildZombieHoundHowl.StartAttack();
            // _isDead is set by Kill. Stopping here keeps a hound killed mid-howl from becoming
            // targetable again or resuming its attack.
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
