/*
 * Single-use melee skeleton that starts marked dead, rises after a random delay, and is removed
 * after its first attack or its death. Spawn fires the rise trigger, and Spawned clears isDead 0.4
 * s later. Kill and Attack share the _deadAlready flag, so whichever comes first runs and the
 * other is ignored. Both paths end in Dead, which unregisters the skeleton from EnemyManager and
 * destroys the object after 1 to 5 s.
 */
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class GreenSkeleton : MonoBehaviour, IAttackable, IKillable
{
    private Animator _anim;
    private readonly int _dieTrigger = Animator.StringToHash("Die");
    private readonly int _reviveTrigger = Animator.StringToHash("Spawn");
    private readonly int _attackTrigger = Animator.StringToHash("Attack");

    public float MaxSpawnDelay = 1f;
    
    private Stats _stats;
    private bool _deadAlready;

    private void Awake()
    {
        _stats = GetComponent<Stats>();
        _stats.EnsureHealthMultiplier();
        _anim = GetComponent<Animator>();

        _stats.Health = 150;
        _stats.Speed = 150;
        _stats.Damage = 1;
        _stats.Range = 1.2f;
        _stats.AttackRate = 0.5f;
    }

    private void Start()
    {
        EnemyManager.IncreaseCount();

        _stats.isDead = true;

        // With the default MaxSpawnDelay of 1, the rise starts 0.1 to 1 s after Start.
        Invoke("Spawn", Random.Range(0.1f, MaxSpawnDelay));
    }

    private void Spawned()
    {
        _stats.isDead = false;
    }

    private void Spawn()
    {
        _anim.SetTrigger(_reviveTrigger);

        Invoke("Spawned", 0.4f);
    }

    private void Dead()
    {
        EnemyManager.DecreaseCount();
        EnsureGreenSkeletonIsDead();
        gameObject.layer = 19;
        Destroy(gameObject, Random.Range(1f, 5f));
    }

    private void EnsureGreenSkeletonIsDead()
    {
        _stats.isDead = true;
    }

    public void Kill(GameObject killer)
    {
        if (_deadAlready) return;
        _deadAlready = true;

        _anim.SetTrigger(_dieTrigger);
        Dead();
    }

    public void Attack()
    {
        if (_deadAlready) return;
        _deadAlready = true;
        
        _anim.SetTrigger(_attackTrigger);
        _stats.isCasting = true;

        Invoke("Dead", 0.4f);
    }
}
