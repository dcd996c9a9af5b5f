/*
 * Runs the boss's attacks from fixed spawn-side positions, rotating between run, throw and summon
 * without repeating one twice in a row. Start records three positions relative to where the boss
 * begins, and each attack moves the boss to its position before firing its animation trigger.
 * Every cast first turns the shield off. Only the throw turns it back on, and it stays on until
 * OnThrowSpearAnimationTrigger releases the spear. Run and throw also spawn green skeletons
 * through the normal spawners, and summon spawns zombie servants when its animation trigger fires.
 * Start raises the spawn counts on normal and hard.
 */
using UnityEngine;

namespace Character.Enemy.Boss.Skeleton_King
{
    public class SkeletonKingSpawnAttacks : MonoBehaviour
    {
        #region Fields
        private Animator _anim;

        private const int RunIndex = 1;
        private const int ThrowIndex = 2;
        private const int SummonIndex = 3;

        /// <summary>
        /// The attack that the next CastRandomAttack call will play. Start sets it to run.
        /// </summary>
        private int _nextAttackIndex;

        private Vector3 _positionForRunAttack;
        private Vector3 _positionForThrowAttack;
        private Vector3 _positionForSummonAttack;

        private SkeletonKingShooter _skeletonKingShooter;
        private SkeletonKingRunAttack _skeletonKingRunAttack;
        private SkeletonKingSpawnGreen _skeletonKingSpawnGreen;
        private SkeletonKingHitAndShield _skeletonKingHitAndShield;
        
        private GameObject _carrage;
         
        private readonly int _spawnAttackAnimationTrigger = Animator.StringToHash("SpawnAttack");
        private readonly int _spawnThrowAnimationTrigger = Animator.StringToHash("SpawnThrow");
        private readonly int _spawnSummonAnimationTrigger = Animator.StringToHash("SpawnSummon");

        /// <summary>
        /// Each summon spawns exactly this many zombies. Servants are drawn from _minServantZombies
        /// up to this value, and giants make up the rest.
        /// </summary>
        private int _maxServantZombies = 9;
        private int _minServantZombies = 6;
        private int _maxSkeletonMelee = 7;
        private int _minSkeletonMelee = 5;
        #endregion

        #region Unity Methods

        private void Awake()
        {
            _anim = GetComponent<Animator>();
            _skeletonKingShooter = GetComponent<SkeletonKingShooter>();
            _skeletonKingRunAttack = GetComponent<SkeletonKingRunAttack>();
            _skeletonKingSpawnGreen = GetComponent<SkeletonKingSpawnGreen>();
            _skeletonKingHitAndShield = GetComponent<SkeletonKingHitAndShield>();
        }

        private void Start()
        {
            _nextAttackIndex = RunIndex;
            _carrage = ReferenceManager.carriage;

            // All three positions come from the starting position and never change afterward: run
            // is 1 unit to the right, throw is the start itself, and summon is 1.5 units to the
            // right.
            var position = gameObject.transform.position;
            _positionForRunAttack = new Vector3(position.x + 1, position.y, position.z);
            _positionForThrowAttack = new Vector3(position.x, position.y, position.z);
            _positionForSummonAttack = new Vector3(position.x + 1.5f, position.y, position.z);
            
            
            if (GameDifficultiesService.Current == "normal")
            {
                _maxServantZombies = 15;
                _minServantZombies = 11;
                
                _maxSkeletonMelee = 10;
                _minSkeletonMelee = 5;
            }

            if (GameDifficultiesService.Current == "hard")
            {
                _maxServantZombies = 20;
                _minServantZombies = 15;
                
                _maxSkeletonMelee = 15;
                _minSkeletonMelee = 5;
            }
        }
        #endregion
        
        #region Public Methods

        public void CastRandomAttack()
        {
            // A shield still up from a throw whose spear event did not fire is cleared before any
            // new attack.
            _skeletonKingHitAndShield.DisableShield();
            if (_nextAttackIndex == RunIndex)
            {
                // The integer Random.Range excludes its upper bound, so (2, 4) gives throw or
                // summon with equal odds.
                _nextAttackIndex = Random.Range(ThrowIndex, SummonIndex+1);
                RunAttack();
            }else if(_nextAttackIndex == ThrowIndex)
            { 
                // (1, 3) gives run or throw. Throw is bumped to summon, so after a throw the next
                // attack is run or summon, each half the time.
                _nextAttackIndex = Random.Range(RunIndex, SummonIndex); 
                if(_nextAttackIndex == ThrowIndex)
                    _nextAttackIndex++;
                ThrowAttack();
            }
            else
            {
                // After a summon, the next attack is run or throw.
                _nextAttackIndex = Random.Range(RunIndex, SummonIndex);
                SummonAttack();
            }
        }
        
        private void RunAttack()
        {
            gameObject.transform.position = _positionForRunAttack;
            _anim.SetTrigger(_spawnAttackAnimationTrigger);
            // Activate waits until the animator reaches a state tagged Run before retargeting, so
            // the trigger set just above is what lets the charge begin.
            _skeletonKingRunAttack.Activate();
            SummonGreenSkeletons();
        }
        
        private void ThrowAttack()
        {
            gameObject.transform.position = _positionForThrowAttack;
            _anim.SetTrigger(_spawnThrowAnimationTrigger);
            SummonGreenSkeletons();
            // While the shield is on, SkeletonKingHitAndShield lets only its difficulty-based
            // fraction of damage through until the spear is thrown.
            _skeletonKingHitAndShield.EnableShield();
        }

        public void OnThrowSpearAnimationTrigger()
        {
            _skeletonKingShooter.ShootSpear();
            _skeletonKingHitAndShield.DisableShield();
        }

        private void SummonAttack()
        {
            gameObject.transform.position = _positionForSummonAttack;
            _anim.SetTrigger(_spawnSummonAnimationTrigger);
        }

        public void OnSpawnAndSummonAttackTrigger()
        {
            // Example on hard (min 15, max 20): 17 servants give 3 giants. The total is always
            // _maxServantZombies.
            var smallCount =Random.Range(_minServantZombies, _maxServantZombies + 1);
            var bigCount = _maxServantZombies - smallCount;
            _skeletonKingSpawnGreen.SpawnZombieServants( smallCount, bigCount);
        }

        private void SummonGreenSkeletons()
        {
            // Same split as the zombies. On normal, for example, melee is drawn from 5 to 10 and
            // archers fill the rest up to 10.
            var melee = Random.Range(_minSkeletonMelee, _maxSkeletonMelee + 1);
            var archers = _maxSkeletonMelee - melee;
            _skeletonKingSpawnGreen.SpawnGreenSkeletonsUsingNormalSpawners(melee, archers);
        }

        /// <summary>
        /// The throw position is the boss's starting point.
        /// </summary>
        public void MoveToDeathLocation()
        {
            gameObject.transform.position = _positionForThrowAttack;
        }  
        #endregion
    }
}
