/*
 * Fires ProjectilesCount projectiles from its object toward a target, each with its own random
 * spread. The projectile type, damage, range and pierce values all come from Stats. The horizontal
 * speed sets the flight time to the target's x, and that time sets the downward speed needed to
 * reach a lower target. The horizontal sign comes from FacingDirection, and unknown projectile
 * types spawn nothing.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(FacingDirection))]
[RequireComponent(typeof(Stats))]
public class Shooter : MonoBehaviour, IShootable
{

    private Stats stats;
    private FacingDirection facingDirection;
    public string projectileLayerName = "Projectile";
    public float horizontalSpeed = 25f; // Speed of the projectile x axis

    void Awake()
    {
        stats = GetComponent<Stats>();
        facingDirection = GetComponent<FacingDirection>();
    }

    public Vector3 GetProjectileVelocityToTarget(Vector3 targetPosition, float accuracy)
    {
        // Example: a shooter at x 0, a target at x 10 and a speed of 25 give a flight time of 0.4.
        float flightTime = Math.Abs(targetPosition.x - transform.position.x) / horizontalSpeed; // Time for the projectil to fly
        int trajectoryDirection = targetPosition.y > transform.position.y ? 1 : -1; // Direction of the projectile.
        // Only targets below get a vertical speed, and targets above fly level. For a target 5
        // units lower with a flight time of 0.4, the vertical speed is -12.5.
        float verticalSpeed = trajectoryDirection < 0 ? Math.Abs(targetPosition.y - transform.position.y) / flightTime * trajectoryDirection : 0; // Vertical speed for the projictile to reach the target

        // The float Random.Range includes both ends, so the spread runs from -10 to 10.
        float inaccuracy = UnityEngine.Random.Range(-10f, 10f); // Inaccuracy power
        // The added term equals inaccuracy times (1 - accuracy). Accuracy 1 removes the spread,
        // while accuracy 0.8 with a roll of 5 adds 1. The x speed follows the facing direction,
        // not the side the target is on.
        return new Vector2(facingDirection.directionIndex * horizontalSpeed, verticalSpeed + (inaccuracy - inaccuracy * accuracy));
    }

    public void Shoot(Vector3 targetPosition)
    {
        // Velocity is rolled again for each projectile, so several projectiles fan out.
        for (int i = 0; i < stats.ProjectilesCount; i++)
        {
            Vector2 velocity = GetProjectileVelocityToTarget(targetPosition, stats.Accuracy);
            switch (stats.ProjectileType)
            {
                case ProjectileTypes.Simple: Projectile.CreateProjectile(gameObject, transform.position, velocity, stats.Damage, stats.ProjectileGoThroughCount, stats.Range, stats.PierceChance, projectileLayerName); break;
                case ProjectileTypes.Bolt: BoltProjectile.CreateProjectile(gameObject, transform.position, velocity, stats.Damage, stats.Range, stats.PierceChance, projectileLayerName); break;
                case ProjectileTypes.Arrow: ArrowProjectile.CreateProjectile(gameObject, transform.position, velocity, stats.Damage, stats.Range, stats.PierceChance, projectileLayerName); break;
                case ProjectileTypes.Slashing: SlashingProjectile.CreateProjectile(gameObject, transform.position, velocity, stats.Damage, stats.Range); break;
                case ProjectileTypes.Plasma: PlasmaProjectile.CreateProjectile(gameObject, transform.position, velocity, stats.Damage, stats.Range); break;
                default: break;
            }
        }
    }
}
