/*
 * Single-shot archer skeleton: it rises after a random delay, fires one arrow and then dies. Shoot
 * computes the projectile velocity and starts the attack animation. The animation later calls
 * OnAttackAnimationTrigger, which plays the shot effect and sound and creates the arrow from the
 * stored velocity, while Dead runs 0.4 s after Shoot. Kill and Shoot share _deadAlready, so only
 * the first of them takes effect.
 */
using UnityEngine;

[RequireComponent(typeof(Stats))]
[RequireComponent(typeof(Shooter))]
public class GreenSkeletonArcher : MonoBehaviour, IKillable, IShootable
{
    private Animator _anim;

    private readonly int _dieTrigger = Animator.StringToHash("Die");
    private readonly int _reviveTrigger = Animator.StringToHash("Spawn");
    private readonly int _attackTrigger = Animator.StringToHash("Attack");

    public float MaxSpawnDelay = 1f;

    private Stats _stats;
    private Shooter _shooter;
    private Vector3 _projectileVelocity;
    private OnShootEffect _onShootEffect;

    private AudioSourceSoundsManager _enemySoundsManager;
    public AudioClip ShotSound;

    private bool _deadAlready;

    private void Awake()
    {
        _stats = GetComponent<Stats>();
        _stats.EnsureHealthMultiplier();
        _shooter = GetComponent<Shooter>();
        _anim = GetComponent<Animator>();
        _onShootEffect = GetComponent<OnShootEffect>();

        _stats.Health = 125;
        _stats.Speed = 100;
        _stats.Damage = 1;
        // Range is drawn once per skeleton between 6 and 10, and the same value is passed to its
        // projectile.
        _stats.Range = Random.Range(6f, 10f);
        _stats.AttackRate = 1f;
        _stats.isDead = true;

        // With the default MaxSpawnDelay of 1, isDead clears 0.5 to 1.4 s after Awake: the rise
        // delay plus Spawned's 0.4 s.
        Invoke("Spawn", Random.Range(0.1f, MaxSpawnDelay));
    }

    private void Start()
    {
        EnemyManager.IncreaseCount();

        _enemySoundsManager = ReferenceManager.enemySoundsManager;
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

    public void Shoot(Vector3 targetPosition)
    {
        if (_deadAlready) return;
        _deadAlready = true;
        
        _stats.AttackRate = 0.01f;
        _projectileVelocity = _shooter.GetProjectileVelocityToTarget(targetPosition, _stats.Accuracy);
        _anim.SetTrigger(_attackTrigger);
        
        Invoke("Dead", 0.4f);
    }

    public void OnAttackAnimationTrigger()
    {
        _onShootEffect.Kill(null);
        _enemySoundsManager.PlayOneShot(ShotSound);
        // Uses the _projectileVelocity stored by Shoot, so Shoot must have run before this
        // animation event fires.
        EnemyArrowProjectile.CreateProjectile(gameObject, transform.position, _projectileVelocity, _stats.Damage, _stats.Range);
    }
}
