/*
 * Ranged attack in two steps. Shoot computes the projectile velocity and starts the attack
 * animation, and the animation event onAttackAnimationTrigger later plays the shot sound and
 * creates the projectile with the stored velocity; a second Shoot before that event replaces the
 * stored velocity.
 */
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class NecromancerBasicAttack : MonoBehaviour, IShootable
{
    private Stats stats;
    private Animator anim;
    private Shooter shooter;
    private Vector2 projectileVelocity;

    private AudioSourceSoundsManager soundsManager;
    public AudioClip shotSound;

    private int attackTrigger = Animator.StringToHash("Attack");

    private void Awake()
    {
        stats = GetComponent<Stats>();
        anim = GetComponent<Animator>();
        shooter = GetComponent<Shooter>();
    }

    private void Start()
    {
        soundsManager = ReferenceManager.bossSoundsManager;
    }

    public void Shoot(Vector3 targetPosition)
    {
        projectileVelocity = shooter.GetProjectileVelocityToTarget(targetPosition, stats.Accuracy);
        anim.SetTrigger(attackTrigger);
    }

    public void onAttackAnimationTrigger()
    {
        soundsManager.PlayOneShot(shotSound);
        // The projectile starts 2 units to the left of and 1 unit above the necromancer.
        NecromancerProjectile.CreateProjectile(gameObject,
            new Vector3(transform.position.x - 2, transform.position.y + 1), projectileVelocity, stats.Damage,
            stats.Range);
    }
}
