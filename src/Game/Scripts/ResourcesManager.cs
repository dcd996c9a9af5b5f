/*
 * Loads prefabs from Resources folders by asset name and stores each in a static field on the
 * class that uses it, so those classes need no inspector links. The names must match assets under
 * a Resources folder. Resources.Load returns null for a missing name, and the as cast yields null
 * for an asset that is not a GameObject. A rename therefore leaves the static null with no error
 * at this point.
 */
using UnityEngine;

public class ResourcesManager : MonoBehaviour
{
    /// <summary>
    /// Done in Awake so the prefabs are set before other scripts' Start. Code that instantiates
    /// them in another Awake may run before this.
    /// </summary>
    void Awake()
    {
        // Projectiles
        AirStrikeProjectile.airStrikeProjectilePrefab = Resources.Load("Air Strike Projectile") as GameObject;
        ArrowProjectile.projectilePrefab = Resources.Load("Arrow Projectile") as GameObject;
        BlueFallingArrow.arrowPrefab = Resources.Load("Falling Arrow") as GameObject;
        BoltProjectile.projectilePrefab = Resources.Load("Bolt Projectile") as GameObject;
        EnemyArrowProjectile.projectilePrefab = Resources.Load("Enemy Arrow") as GameObject;
        NecromancerDrainProjectile.projectilePrefab = Resources.Load("Necromancer Drain Projectile") as GameObject;
        NecromancerProjectile.projectilePrefab = Resources.Load("Necromancer Projectile") as GameObject;
        ExplosiveProjectile.projectilePrefab = Resources.Load("Explosive Projectile") as GameObject;
        FlyingHammerProjectile.projectilePrefab = Resources.Load("Flying Hammer") as GameObject;
        HeadshotProjectile.projectilePrefab = Resources.Load("Headshot Projectile") as GameObject;
        PiercingArrowProjectile.projectilePrefab = Resources.Load("Piercing Arrow Projectile") as GameObject;
        PlasmaProjectile.projectilePrefab = Resources.Load("Plasma Projectile") as GameObject;
        Projectile.projectilePrefab = Resources.Load("Projectile") as GameObject;
        SlashingProjectile.projectilePrefab = Resources.Load("Slashing Projectile") as GameObject;

        // Grenades
        ClusterGrenadeProjectile.launchedGrenadePrefab = Resources.Load("Launched Cluster Grenade") as GameObject;
        ClusterNapalmGrenadeProjectile.launchedGrenadePrefab = Resources.Load("Launched Cluster Napalm Grenade") as GameObject;
        FlashbangProjectile.flashbangPrefab = Resources.Load("Flashbang") as GameObject;
        GrenadeProjectile.grenadePrefab = Resources.Load("Grenade") as GameObject;
        // GrenadeProjectile and MolotovProjectile each hold two prefabs in separate static fields.
        GrenadeProjectile.launchedGrenadePrefab = Resources.Load("Launched Grenade") as GameObject;
        MolotovProjectile.molotovPrefab = Resources.Load("Molotov") as GameObject;
        MolotovProjectile.launchedNapalmPrefab = Resources.Load("Launched Napalm Grenade") as GameObject;
        MortarShell.mortarShellPrefab = Resources.Load("Mortar shell") as GameObject;
        SmallExplosiveProjectile.explosiveProjectilePrefab = Resources.Load("Small Explosive Projectile") as GameObject;

        // Coin and Crown
        Coin.coinPrefab = Resources.Load("Coin") as GameObject;
        Crown.crownPrefab = Resources.Load("Crown") as GameObject;

        // SkeletonKing

        SkeletonKingProjectile.projectilePrefab = Resources.Load("SkeletonKingProjectile") as GameObject;
        SkeletonKingSpearProjectile.projectilePrefab = Resources.Load("SkeletonKingSpearProjectile") as GameObject;
    }
}
