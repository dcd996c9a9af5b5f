/*
 * Archer skeleton that rises shortly after it is created. Awake marks it dead, Spawn plays the
 * revive trigger 0.1 to 1 s later, and Spawned clears isDead after another 0.7 s. Shoot stores a
 * projectile velocity toward the target and starts the attack animation. The animation's event
 * method then plays the shot sound and creates the arrow from that stored velocity and the
 * archer's damage and range.
 */
using UnityEngine;

[RequireComponent(typeof(Shooter))]
[RequireComponent(typeof(Stats))]
public class SkeletonArcher : MonoBehaviour, IKillable, IShootable
{
    private Animator anim;
    private readonly int dieTrigger = Animator.StringToHash("Die");
    private readonly int deadBoolean = Animator.StringToHash("Dead");
    private readonly int reviveTrigger = Animator.StringToHash("Revive");
    private readonly int attackTrigger = Animator.StringToHash("Attack");

    private Stats stats;
    private Shooter shooter;
    private Vector3 projectileVelocity;

    private AudioSourceSoundsManager enemySoundsManager;

    public AudioClip shotSound;

    private void Awake()
    {
        stats = GetComponent<Stats>();
        stats.EnsureHealthMultiplier();
        shooter = GetComponent<Shooter>();
        anim = GetComponent<Animator>();
        stats.Health = 75;
        stats.Speed = 100;
        stats.Damage = 1;
        // Range is fixed per archer between 6 and 10, and the same value is passed to each arrow
        // it creates.
        stats.Range = Random.Range(6f, 10f);
        stats.AttackRate = 0.3f;


        stats.isDead = true;
        anim.SetBool(deadBoolean, stats.isDead);

        Invoke("Spawn", Random.Range(0.1f, 1));
    }

    private void Start()
    {
        EnemyManager.IncreaseCount();

        enemySoundsManager = ReferenceManager.enemySoundsManager;
    }

    public void Spawned()
    {
        stats.isDead = false;
        anim.SetBool(deadBoolean, stats.isDead);
    }

    private void Spawn()
    {
        anim.SetTrigger(reviveTrigger);
        
        Invoke("Spawned", 0.7f);
    }

    public void Kill(GameObject killer)
    {
        anim.SetBool(deadBoolean, true);
        anim.SetTrigger(dieTrigger);
        EnemyManager.DecreaseCount();
        gameObject.layer = 19;

        Destroy(gameObject, Random.Range(1f, 5f));
    }

    public void Shoot(Vector3 targetPosition)
    {
        // The velocity is computed when Shoot runs, so the arrow released later by the animation
        // event aims at where the target was at that moment.
        projectileVelocity = shooter.GetProjectileVelocityToTarget(
            targetPosition, stats.Accuracy
        );
        anim.SetTrigger(attackTrigger);
    }


    // Called by the anim when the skeleton have released his arrow.
    public void onAttackAnimationTrigger()
    {
        enemySoundsManager.PlayOneShot(shotSound);
        EnemyArrowProjectile.CreateProjectile(
            gameObject, transform.position, projectileVelocity, stats.Damage, stats.Range
        );
    }
}
