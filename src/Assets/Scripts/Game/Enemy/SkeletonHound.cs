/*
 * Drives a fast melee enemy that spawns after a random delay, strikes, then retreats to the right
 * before moving in again. Awake fills its base Stats and marks it dead, so it is not treated as
 * alive while the spawn animation plays. Start schedules Spawn, which schedules Spawned 0.2 s
 * later to make it live. Attack sets isCasting and, 0.2 s later, starts the GetBack coroutine,
 * which moves the EnemyTarget goal and waits for arrival before clearing isCasting. Kill plays the
 * death, lowers the enemy count and destroys the object after a delay.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class SkeletonHound : MonoBehaviour, IAttackable, IKillable
{
    private Animator anim;
    private Stats stats;

    private EnemyTarget _enemyTarget;
    /// <summary>
    /// Retreat distance, picked once per hound in the range 4 to 8 units.
    /// </summary>
    private float _distanceToGoBack;
    private bool _goingBack;
    private AudioSourceSoundsManager _soundsManager;

    public AudioClip[] DieSounds;
    public AudioClip[] SpawnSounds;

    /// <summary>
    /// Speed used after each retreat, replacing the starting 200.
    /// </summary>
    private float _speedAfterBack = 240;

    private int dieTrigger = Animator.StringToHash("Die");
    private int deadBoolean = Animator.StringToHash("Dead");
    private int attackTrigger = Animator.StringToHash("Attack");
    private int spawnTrigger = Animator.StringToHash("Spawn");

    private void Awake()
    {
        stats = GetComponent<Stats>();
        stats.EnsureHealthMultiplier();
        anim = GetComponent<Animator>();

        stats.Health = 100;
        stats.Speed = 200;
        stats.Damage = 1;
        stats.Range = 0.7f;
        stats.AttackRate = 1.0f;

        _enemyTarget = GetComponent<EnemyTarget>();
        _distanceToGoBack = Random.Range(4f, 8f);
        stats.isDead = true;
    }

    private void Start()
    {
        // Counted here and uncounted only in Kill.
        EnemyManager.IncreaseCount();
        Invoke("Spawn", Random.Range(0.1f, 1f));
        _soundsManager = ReferenceManager.enemySoundsManager;
    }
    #region ICasting
    public void Spawned()
    {
        stats.isDead = false;
        _soundsManager.PlayOneShot(SpawnSounds[Random.Range(0, SpawnSounds.Length)]);
    }
    private void Spawn()
    {
        anim.SetTrigger(spawnTrigger);
        Invoke("Spawned", 0.2f);
    }

    public void Kill(GameObject killer)
    {
        anim.SetBool(deadBoolean, true);
        anim.SetTrigger(dieTrigger);
        EnemyManager.DecreaseCount();
        _soundsManager.PlayOneShot(DieSounds[Random.Range(0, DieSounds.Length)]);
        gameObject.layer = 19;
        Destroy(gameObject, Random.Range(1f, 5f));
    }

    public void Attack()
    {
        anim.SetTrigger(attackTrigger);
        stats.isCasting = true;
        Invoke("BackAfterAttack", 0.2f);
    }
    #endregion
    private void BackAfterAttack()
    {
        if (!_goingBack)
        {
            StartCoroutine(GetBack());
        }
    }


    private IEnumerator GetBack()
    {
        stats.isCasting = _goingBack = true;
        // The goal is the current position shifted right by the retreat distance; for example, x =
        // 3 with a distance of 6 gives x = 9.
        _enemyTarget.SetTargetPosition(new Vector3(transform.position.x + _distanceToGoBack, transform.position.y, transform.position.z));
        while (!_enemyTarget.isReached)
        {
            yield return null;
        }
        _enemyTarget.UpdateLocalVariables();
        stats.isCasting = _goingBack = false;
        // Speed is set, not added to, so every retreat leaves it at 240.
        stats.Speed = _speedAfterBack;
    }
}
