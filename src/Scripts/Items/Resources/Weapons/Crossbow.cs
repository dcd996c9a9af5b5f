/*
 * Stat sheet for the Crossbow weapon, firing Bolt projectiles with a 0.3 pierce chance and a range
 * of 14. Properties return constants, except IsDefault, Icon and AttackSound, which read component
 * fields. Animation IDs are hashed from "Shoot" and "Reload" on each access.
 */
using UnityEngine;

public class Crossbow: MonoBehaviour, System.IEquatable<IWeapon>, IWeapon
{
    public string Name { get { return "Crossbow";} }
    public int Damage { get { return 20; } }
    public float FireRate { get { return 1.0f; } }
    public float Range { get { return 14.0f; } }
    public int Ammo { get { return 10; } }
    public float Accuracy { get { return 0.95f; } }
    public string ProjectileType { get { return ProjectileTypes.Bolt; } }
    public float PierceChance { get { return 0.3f; } }
    public int ProjectilesCount { get { return 1; } }
    public int ProjectileGoThroughCount { get { return 1; } }
    public int AttackAnimation { get { return Animator.StringToHash("Shoot"); } }
    public int ReloadAnimation { get { return Animator.StringToHash("Reload"); } }
    public int AnimationIndex { get { return 1; } }
    public float EquippingTime { get { return 0.2f; } }
    /// <summary>
    /// Per-component flag, read only through IsDefault.
    /// </summary>
    public bool defaultWeapon;
    public bool IsDefault { get { return defaultWeapon; } }
    public Sprite icon;
    public Sprite Icon { get { return icon; } }
    public AudioClip attackSound;
    public AudioClip AttackSound { get { return attackSound; } }
    public bool IsForSkill { get { return false; } }

    /// <summary>
    /// Matches by Name alone (ordinal), so another IWeapon reporting "Crossbow" is equal even with
    /// different stats. Null is unequal.
    /// </summary>
    public bool Equals(IWeapon other) {
        if (other == null)
            return false;

        return Name.Equals(other.Name);
    }
}
