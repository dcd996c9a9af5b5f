/*
 * Holds the string names that Shooter matches against Stats.ProjectileType to choose which
 * projectile to spawn.
 */
using UnityEngine;

public class ProjectileTypes : MonoBehaviour
{
    public const string Simple = "Projectile";
    public const string Bolt = "BoltProjectile";
    public const string Arrow = "ArrowProjectile";
    public const string Slashing = "SlashingProjectile";
    public const string Plasma = "PlasmaProjectile";
    public const string Grenade = "Grenade";
}
