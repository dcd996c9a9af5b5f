/*
 * Drives a fast melee hound that retreats to the right after each attack and also after taking
 * enough damage. It is live from Awake, with no spawn delay, and plays a spawn sound in Start. Hit
 * adds up damage since the last retreat and starts the GetBack coroutine once the total reaches a
 * threshold fixed on the first hit; Attack starts the same coroutine 0.2 s after striking. GetBack
 * holds isCasting while the EnemyTarget moves to the new goal, then resumes at a fixed speed.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class ZombieHound : MonoBehaviour, IAttackable, IHitable, IKillable
{
    private Animator anim;
    private Stats stats;

    private EnemyTarget _enemyTarget;
    private int _damageTaken;
    /// <summary>
    /// Replaced on the first hit by 60% of health at that moment.
    /// </summary>
    private int _damageUntilGetBack = 100;
    private float _distanceToGoBack;
    private float _speedAfterBack = 240;
    private bool _firstHit = true;
    private bool _goingBack;
    private AudioSourceSoundsManager _soundsManager;

    public AudioClip[] DieSounds;
    public AudioClip[] SpawnSounds;

    private int dieTrigger = Animator.StringToHash("Die");
    private int deadBoolean = Animator.StringToHash("Dead");
    private int attackTrigger = Animator.StringToHash("Attack");

    private void Awake()
    {
        stats = GetComponent<Stats>();
        stats.EnsureHealthMultiplier();
        anim = GetComponent<Animator>();

        stats.Health = 160;
        stats.Speed = 200;
        stats.Damage = 1;
        stats.Range = 0.7f;
        stats.AttackRate = 1.0f;

        _enemyTarget = GetComponent<EnemyTarget>();
        // Retreat distance, picked once per hound in the range 5 to 9 units.
        _distanceToGoBack = Random.Range(5f, 9f);
    }

    private void Start()
    {
        EnemyManager.IncreaseCount();
        _soundsManager = ReferenceManager.enemySoundsManager;
        _soundsManager.PlayOneShot(SpawnSounds[Random.Range(0, SpawnSounds.Length)]);
    }

    #region ICasting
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

    #region IHitable
    public void Hit(int damage, GameObject attacker)
    {
        if (_firstHit)
        {
            _firstHit = false;
            // For example, 160 health gives (int)(160 * 0.6) = 96; the cast drops any fraction.
            _damageUntilGetBack = (int)(stats.Health * 0.6f);
        }
        _damageTaken += damage;
        // Damage taken during a retreat still adds up without a reset, so the first hit after the
        // retreat ends can start another one at once.
        if (_damageTaken >= _damageUntilGetBack && !_goingBack)
        {
            _damageTaken = 0;
            StartCoroutine(GetBack());
        }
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
        _enemyTarget.SetTargetPosition(new Vector3(transform.position.x + _distanceToGoBack, transform.position.y, transform.position.z));
        while (!_enemyTarget.isReached)
        {
            yield return null;
        }
        _enemyTarget.UpdateLocalVariables();
        stats.isCasting = _goingBack = false;
        // Speed becomes 240 after every retreat, whatever it was before.
        stats.Speed = _speedAfterBack;
    }
}
