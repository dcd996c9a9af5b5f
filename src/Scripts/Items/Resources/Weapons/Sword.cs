/*
 * Stat sheet for the Sword weapon: 50 damage, fire rate 8, range 12, Slashing projectiles, a 0.5
 * equip time and the IsForSkill flag. Values are constant, except IsDefault, Icon and AttackSound,
 * which read component fields.
 */
using UnityEngine;

public class Sword: MonoBehaviour, System.IEquatable<IWeapon>, IWeapon
{
    public string Name { get { return "Sword";} }
    public int Damage { get { return 50; } }
    public float FireRate { get { return 8.0f; } }
    public float Range { get { return 12.0f; } }
    public int Ammo { get { return 5; } }
    public float Accuracy { get { return 0.9f; } }
    public string ProjectileType { get { return ProjectileTypes.Slashing; } }
    public float PierceChance { get { return 0.0f; } }
    public int ProjectilesCount { get { return 1; } }
    public int ProjectileGoThroughCount { get { return 1; } }
    /// <summary>
    /// Both animation IDs are a plain 0, not hashed names.
    /// </summary>
    public int AttackAnimation { get { return 0; } }
    public int ReloadAnimation { get { return 0; } }
    public int AnimationIndex { get { return 2; } }
    public float EquippingTime { get { return 0.5f; } }
    public bool defaultWeapon;
    public bool IsDefault { get { return defaultWeapon; } }
    public Sprite icon;
    public Sprite Icon { get { return icon; } }
    public AudioClip attackSound;
    public AudioClip AttackSound { get { return attackSound; } }
    public bool IsForSkill { get { return true; } }

    /// <summary>
    /// Equality uses Name alone, compared ordinally, so any IWeapon named "Sword" is equal to this
    /// one. Null returns false.
    /// </summary>
    public bool Equals(IWeapon other) {
        if (other == null)
            return false;

        return Name.Equals(other.Name);
    }
}
