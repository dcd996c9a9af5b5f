/*
 * Temporarily equips the plasma gun. Activate equips it and writes this skill's ammo and damage
 * into Stats. Each OnPlasmaGunIdleReset then checks the remaining ammo and, once it is spent,
 * swaps back to the primary weapon 0.05 seconds later. Ammo starts at zero and grows only through
 * LevelUp and Enhance, while damage starts at 20. The first LevelUp also adds SkillsPower to
 * damage and trims the cooldown.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(PlasmaGun))]
[RequireComponent(typeof(WeaponSlot))]
public class PlasmaGunSkill : MonoBehaviour, IEquatable<ISkill>, ISkill
{
    private float cooldown = 25f;

    private int level;
    private bool isEnhanced;

    private Stats stats;
    private WeaponSlot weaponSlot;
    private PlasmaGun plasmaGun;
    /// <summary>
    /// Starts at 0 and rises by 5 per level or enhancement, so at level 1 the gun carries 5 shots.
    /// </summary>
    private int ammo;
    
    private float cooldownReductionPerLevel = 2f;
    private int damage = 20;
    private int damagePerLevel = 5;
    private int ammoPerLevel = 5;

    // ==== ISkill

    public Sprite icon;

    public string Name
    {
        get { return "PlasmaGun"; }
    }

    public string RequireWeapon
    {
        get { return string.Empty; }
    }

    public bool IsRequireAmmo
    {
        get { return false; }
    }

    public float Cooldown
    {
        get { return cooldown; }
    }

    public bool SupportDrag
    {
        get { return false; }
    }

    public Sprite Icon
    {
        get { return icon; }
    }

    public int Slot
    {
        get { return 2; }
    }

    public int Level
    {
        get { return level; }
    }

    public bool CanLevelUp
    {
        get { return this.canLevelUp; }
    }

    public bool IsEnhanced
    {
        get { return isEnhanced; }
    }

    private bool canLevelUp
    {
        get { return level != 5 && stats.Level > level; }
    }

    //===

    void Awake()
    {
        stats = GetComponent<Stats>();
        weaponSlot = GetComponent<WeaponSlot>();
        plasmaGun = GetComponent<PlasmaGun>();
    }
    
    public void Activate()
    {
        weaponSlot.EquipWeapon(plasmaGun);

        // These Stats values are replaced, not added to.
        stats._Ammo = ammo;
        stats.Damage = damage;
    }

    public void OnPlasmaGunIdleReset()
    {
        if (weaponSlot.AmmoLeft() <= 0)
        {
            // Invoke finds FinishPlasmaGunSkill by its name string, so renaming that method breaks
            // the swap without a compile error.
            Invoke("FinishPlasmaGunSkill", 0.05f);
        }
    }

    private void FinishPlasmaGunSkill()
    {
        weaponSlot.EquipPrimaryWeapon();
    }
    
    public void LevelUp()
    {
        if (!canLevelUp) return;

        if (level == 0) UseSkillsPowerStats();

        ++level;
        cooldown -= cooldownReductionPerLevel;
        damage += damagePerLevel;
        ammo += ammoPerLevel;
    }

    public void Hold()
    {
    }

    public bool Equals(ISkill other)
    {
        if (other == null)
        {
            return false;
        }

        return Name.Equals(other.Name);
    }

    public void Enhance()
    {
        if (isEnhanced)
        {
            return;
        }

        isEnhanced = true;

        cooldown -= cooldownReductionPerLevel;
        damage += damagePerLevel;
        ammo += ammoPerLevel;
    }

    private void UseSkillsPowerStats()
    {
        var skillsPower = stats.SkillsPower;
        var damagePower = 1;
        var cooldownPower = 0.1f;

        damage += damagePower * skillsPower;
        // SkillsPower 10 adds 10 damage and removes 1 s of cooldown; skill power does not change
        // ammo.
        cooldown -= cooldownPower * skillsPower;
    }
}
