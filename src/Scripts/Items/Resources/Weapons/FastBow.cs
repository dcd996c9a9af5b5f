/*
 * Stat sheet for the FastBow weapon, firing Arrow projectiles with a 0.4 pierce chance and flagged
 * IsForSkill. Properties are constants, except IsDefault, Icon and AttackSound, which come from
 * component fields. The attack animation ID is hashed from "Shoot" on each read.
 */
using UnityEngine;

public class FastBow: MonoBehaviour, System.IEquatable<IWeapon>, IWeapon
{
    public string Name { get { return "FastBow";} }
    public int Damage { get { return 25; } }
    public float FireRate { get { return 3.0f; } }
    public float Range { get { return 10.0f; } }
    public int Ammo { get { return 4; } }
    public float Accuracy { get { return 0.95f; } }
    public string ProjectileType { get { return ProjectileTypes.Arrow; } }
    public float PierceChance { get { return 0.4f; } }
    public int ProjectilesCount { get { return 1; } }
    public int ProjectileGoThroughCount { get { return 1; } }
    public int AttackAnimation { get { return Animator.StringToHash("Shoot"); } }
    /// <summary>
    /// Returns a plain 0 instead of a hashed state name.
    /// </summary>
    public int ReloadAnimation { get { return 0; } }
    public int AnimationIndex { get { return 2; } }
    public float EquippingTime { get { return 0.05f; } }
    public bool defaultWeapon;
    public bool IsDefault { get { return defaultWeapon; } }
    public Sprite icon;
    public Sprite Icon { get { return icon; } }
    public AudioClip attackSound;
    public AudioClip AttackSound { get { return attackSound; } }
    public bool IsForSkill { get { return true; } }

    /// <summary>
    /// Compares Name only (ordinal), so any IWeapon named "FastBow" is equal to this one. A null
    /// argument is unequal.
    /// </summary>
    public bool Equals(IWeapon other) {
        if (other == null)
            return false;

        return Name.Equals(other.Name);
    }
}
