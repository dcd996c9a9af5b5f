/*
 * Plays the boss's basic attacks in rotation: summon, drain and ranged. The same attack is never
 * picked twice in a row. CastRandomAttack fires the current attack's animation trigger, picks the
 * following attack in advance and returns the current attack's duration: 3, 2.3 or 1.1. The actual
 * effects (spawning skeletons, healing, hitting the carriage, shooting) happen in the public
 * On…AnimationTrigger handlers. Start raises the heal amount and the skeleton counts on normal and
 * hard.
 */
using UnityEngine;

namespace Character.Enemy.Boss.Skeleton_King
{
    public class SkeletonKingSimpleAttacks : MonoBehaviour
    {
        #region Fields
        private Stats _stats;
        private Animator _anim;

        private const int SummonIndex = 1;
        private const int DrainIndex = 2;
        private const int RangeIndex = 3;
        
        /// <summary>
        /// The attack that the next CastRandomAttack call will play. Start sets it to summon.
        /// </summary>
        private int _nextAttackIndex;

        private SkeletonKingSpawnGreen _skeletonKingSpawnGreen;
        private SkeletonKingShooter _skeletonKingShooter;

        private GameObject _carrage;
        
        private readonly int _summon1AnimationTrigger = Animator.StringToHash("Summon1");
        private readonly int _drain1AnimationTrigger = Animator.StringToHash("Drain1");
        private readonly int _attack1AnimationTrigger = Animator.StringToHash("Attack1");
        
        private float _summonAttackTime = 3f;
        private float _drainAttackTime = 2.3f;
        private float _rangeAttackTime = 1.1f;

        private int _amouthOfHealthDrained = 150;

        /// <summary>
        /// Each summon spawns exactly this many skeletons in total. Melee are drawn from
        /// _minSkeletonMelee up to this value, and archers make up the rest.
        /// </summary>
        private int _maxSkeletonMelee = 7;
        private int _minSkeletonMelee = 5;

        #endregion

        #region Unity Methods

        private void Awake()
        {
            _stats = GetComponent<Stats>();
            _anim = GetComponent<Animator>();
            _skeletonKingSpawnGreen = GetComponent<SkeletonKingSpawnGreen>();
            _skeletonKingShooter = GetComponent<SkeletonKingShooter>();
            
        }

        private void Start()
        {
            _nextAttackIndex = SummonIndex;
            _carrage = ReferenceManager.carriage;
            
            if (GameDifficultiesService.Current == "normal")
            {
                _amouthOfHealthDrained = 250;
                
                _maxSkeletonMelee = 10;
                _minSkeletonMelee = 5;
            }

            if (GameDifficultiesService.Current == "hard")
            {
                _amouthOfHealthDrained = 500;
                
                _maxSkeletonMelee = 15;
                _minSkeletonMelee = 5;
            }
        }
        #endregion
        
        #region Public Methods

        public float CastRandomAttack()
        {
            if (_nextAttackIndex == SummonIndex)
            {
                // The integer Random.Range excludes its upper bound, so (2, 4) yields 2 or 3:
                // drain or ranged, with equal odds.
                _nextAttackIndex = Random.Range(DrainIndex, RangeIndex+1);
                Summon();
                return _summonAttackTime;
            }
            if(_nextAttackIndex == DrainIndex)
            { 
                // (1, 3) yields 1 or 2. A 2 would repeat drain, so it is bumped to 3, and the
                // choice after a drain is summon or ranged, each half the time.
                _nextAttackIndex = Random.Range(SummonIndex, RangeIndex); 
                if(_nextAttackIndex == DrainIndex)
                    _nextAttackIndex++;
                Drain();
                return _drainAttackTime;
            }
            else
            {
                // After a ranged attack, (1, 3) gives summon or drain with equal odds.
                _nextAttackIndex = Random.Range(SummonIndex, RangeIndex);
                Range();
                return _rangeAttackTime;
            }
        }
        
        private void Summon()
        {
            _anim.SetTrigger(_summon1AnimationTrigger);        
        }

        public void OnSummonAnimationTrigger()
        {
            // Example on easy (min 5, max 7): melee 5 gives 2 archers, and melee 7 gives no
            // archers.
            var melee = Random.Range(_minSkeletonMelee, _maxSkeletonMelee + 1);
            var archers = _maxSkeletonMelee - melee;
            _skeletonKingSpawnGreen.SpawnGreenSkeletons(melee, archers);
        }

        private void Drain()
        {
            _anim.SetTrigger(_drain1AnimationTrigger); 
        }
        
        public void OnDrainAnimationTrigger()
        {
            // The heal is added straight to _Health; no cap is applied here.
            _stats._Health += _amouthOfHealthDrained;
        }

        public void OnDrainDamageAnimationTrigger()
        {
            // The drain's damage side hits the carriage for the boss's Damage stat.
            ActivateAction.Hit(_carrage, _stats.Damage, gameObject);
        }

        private void Range()
        {
            _anim.SetTrigger(_attack1AnimationTrigger);    
        }

        public void OnRangeAttack1AnimationTrigger()
        {
            _skeletonKingShooter.ShootSimple();
        }
        #endregion

    }
}
