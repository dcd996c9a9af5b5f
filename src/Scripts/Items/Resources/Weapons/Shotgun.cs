/*
 * Stat sheet for the Shotgun weapon: 20 damage, range 4, accuracy 0.6 and three projectiles per
 * shot. Each property returns a constant, except IsDefault, Icon and AttackSound, which pass
 * through component fields. "Shoot" and "Reload" are rehashed on every read.
 */
using UnityEngine;

public class Shotgun: MonoBehaviour, System.IEquatable<IWeapon>, IWeapon
{
    public string Name { get { return "Shotgun";} }
    public int Damage { get { return 20; } }
    public float FireRate { get { return 0.6f; } }
    public float Range { get { return 4.0f; } }
    public int Ammo { get { return 8; } }
    public float Accuracy { get { return 0.6f; } }
    public string ProjectileType { get { return ProjectileTypes.Simple; } }
    public float PierceChance { get { return 0.0f; } }
    /// <summary>
    /// The only weapon here that reports more than one projectile per attack.
    /// </summary>
    public int ProjectilesCount { get { return 3; } }
    public int ProjectileGoThroughCount { get { return 1; } }
    public int AttackAnimation { get { return Animator.StringToHash("Shoot"); } }
    public int ReloadAnimation { get { return Animator.StringToHash("Reload"); } }
    public int AnimationIndex { get { return 0; } }
    public float EquippingTime { get { return 0.2f; } }
    public bool defaultWeapon;
    public bool IsDefault { get { return defaultWeapon; } }
    public Sprite icon;
    public Sprite Icon { get { return icon; } }
    public AudioClip attackSound;
    public AudioClip AttackSound { get { return attackSound; } }
    public bool IsForSkill { get { return false; } }

    /// <summary>
    /// Equality checks Name alone, ordinally, so any IWeapon named "Shotgun" is equal regardless of
    /// its stats. Null is unequal.
    /// </summary>
    public bool Equals(IWeapon other) {
        if (other == null)
            return false;

        return Name.Equals(other.Name);
    }
}
