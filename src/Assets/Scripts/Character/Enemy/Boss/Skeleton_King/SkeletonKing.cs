/*
 * Runs the skeleton king as a three-form fight from the Start coroutine. Form one casts random
 * simple attacks until health falls to 15000. The change to form two makes the king untargetable,
 * spawns a shield and a summoned wild zombie hound, and heals the king by the damage the hound
 * takes until the hound dies. Form two attacks again until health is back at or below 15000. Form
 * three destroys the shield and loops spawn attacks, leaving the king targetable only between a
 * cast and the animator reaching a "Gone" state. Kill waits for "Gone" and then plays a timed
 * death that drops a crown and awards coins.
 */
using System.Collections;
using UnityEngine;

namespace Character.Enemy.Boss.Skeleton_King
{
    public class SkeletonKing : MonoBehaviour, IKillable
    {
        private Stats _stats;
        private Animator _anim;

        private SpawnManager _spawnManager;

        private SkeletonKingSimpleAttacks _skeletonKingSimpleAttacks;
        private SkeletonKingSpawnAttacks _skeletonKingSpawnAttacks;
        private SkeletonKingShieldSpawner _skeletonKingShieldSpawner;

        private readonly int _dieTrigger = Animator.StringToHash("Die");
        private readonly int _deadBoolean = Animator.StringToHash("Dead");
        private readonly int _to2ndAnimationTrigger = Animator.StringToHash("To2nd");
        private readonly int _to2ndEndAnimationTrigger = Animator.StringToHash("To2ndEnd");
        private readonly int _to3rdAnimationTrigger = Animator.StringToHash("To3rd");

        private readonly float _timeBetweenSimpleAttacks = 1;
        private readonly float _timeBetweenSpawnAttacks = 0.5f;

        private void Awake()
        {
            _stats = GetComponent<Stats>();
            _stats.EnsureHealthMultiplier();
            _anim = GetComponent<Animator>();
            _skeletonKingSimpleAttacks = GetComponent<SkeletonKingSimpleAttacks>();
            _skeletonKingSpawnAttacks = GetComponent<SkeletonKingSpawnAttacks>();
            _skeletonKingShieldSpawner = GetComponent<SkeletonKingShieldSpawner>();
            _stats.Health = 30000;
            _stats.Speed = 400;
            _stats.Damage = 1;
            _stats.Range = 2;
            _stats.AttackRate = 0.5f;
            _stats.Accuracy = 1;
            _stats.Boss = true;
        }

        private IEnumerator Start()
        {
            EnemyManager.IncreaseCount();
            _spawnManager = ReferenceManager.spawnManager;
            
            if (GameDifficultiesService.Current == "normal")
                _stats.Damage = 2;
            if (GameDifficultiesService.Current == "hard")
                _stats.Damage = 2;
            
            yield return new WaitForEndOfFrame();
            yield return StartSimpleAttacks();
            yield return GoTo2ndForm();
            // Uses the same 15000 threshold, so this form lasts only as long as the hound's
            // healing kept health above it, and ends at once if it did not.
            yield return StartSimpleAttacks();
            yield return GoTo3rdForm();
            yield return Start3rdFormAttacks();
        }

        private IEnumerator StartSimpleAttacks()
        {
            while (_stats.Health > 15000)
            {
                yield return new WaitForSeconds(_timeBetweenSimpleAttacks);
                // Waiting for the returned duration keeps simple attacks from overlapping.
                float attackTime = _skeletonKingSimpleAttacks.CastRandomAttack();
                yield return new WaitForSeconds(attackTime);
            }
        }

        private IEnumerator GoTo2ndForm()
        {
            _anim.SetTrigger(_to2ndAnimationTrigger);
            _stats.isTargetable = false;
            yield return new WaitForSeconds(5f);
            _skeletonKingShieldSpawner.SpawnShield();

            GameObject wildZombieHound = _spawnManager.SpawnWildZombieHound2Summoned();
            Stats wzhStats = wildZombieHound.GetComponent<Stats>();
            yield return new WaitForEndOfFrame();
            int wzhHealth = wzhStats.Health;

            // Every 1.5 s the king gains the damage the hound took since the last sample; for
            // example, 800 down to 500 heals 300. Max(0, …) ignores overkill, so 200 down to -100
            // heals only 200. Healing happens only while the king is below 30000, but that check
            // comes before the addition, so one step can carry health past 30000.
            while (!wzhStats.isDead)
            {
                int wzhHealthLastTime = wzhHealth;
                wzhHealth = wzhStats.Health;

                if (_stats.Health < 30000)
                {
                    _stats._Health += wzhHealthLastTime - Mathf.Max(0, wzhHealth);
                }

                yield return new WaitForSeconds(1.5f);
            }

            _skeletonKingShieldSpawner.ActivateShield();
            _anim.SetTrigger(_to2ndEndAnimationTrigger);
            _stats.isTargetable = true;
            _stats.Damage = 3;
            yield return null;
        }

        private IEnumerator GoTo3rdForm()
        {
            _anim.SetTrigger(_to3rdAnimationTrigger);
            _skeletonKingShieldSpawner.DestroyShield();
            _stats.isTargetable = false;
            // Damage rises with each form: 3 in form two and 4 in form three.
            _stats.Damage = 4;
            yield return new WaitForSeconds(5f);
            yield return null;
        }

        private IEnumerator Start3rdFormAttacks()
        {
            while (!_stats.isDead)
            {
                yield return new WaitForSeconds(_timeBetweenSpawnAttacks);
                _skeletonKingSpawnAttacks.CastRandomAttack();
                yield return new WaitForSeconds(0.5f);
                // Targetable from 0.5 s after each cast until the animator reports a state tagged
                // "Gone", which is polled every 0.25 s; the loop ends once PlaySkeletonKingDeath
                // sets isDead.
                _stats.isTargetable = true;
                while (!_anim.GetCurrentAnimatorStateInfo(0).IsTag("Gone"))
                {
                    yield return new WaitForSeconds(0.25f);
                }

                _stats.isTargetable = false;
            }
        }

        public void Kill(GameObject killer)
        {
            _anim.SetBool(_deadBoolean, true);
            // isDead is not set here but in PlaySkeletonKingDeath once the "Gone" state is
            // reached, which also ends the form three loop.
            StartCoroutine(PlaySkeletonKingDeath());
        }

        private IEnumerator PlaySkeletonKingDeath()
        {
            while (!_anim.GetCurrentAnimatorStateInfo(0).IsTag("Gone"))
            {
                yield return new WaitForSeconds(0.5f);
            }

            _stats.isDead = true;
            _skeletonKingSpawnAttacks.MoveToDeathLocation();
            
            yield return new WaitForSeconds(1.5f);
            
            // From "Gone": the die trigger fires 1.5 s later, the crown appears 3.5 s after that,
            // and 10 s after the crown the enemy count drops, coins are awarded and the object is
            // destroyed 20 to 25 s later.
            _anim.SetTrigger(_dieTrigger);
            
            yield return new WaitForSeconds(3.5f);
            
            Crown.CreateCrown(transform.position);
            
            yield return new WaitForSeconds(10f);
            
            EnemyManager.DecreaseCount();
            Destroy(gameObject, Random.Range(20f, 25f));
            CoinManager.IncreaseCount(1500);
        }
    }
}
