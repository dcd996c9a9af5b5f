/*
 * Turns the fast bow into a temporary weapon. Start copies the bow's base range, damage, pierce
 * chance and ammo into private fields, LevelUp and Enhance raise those copies, and Activate equips
 * the bow and writes the copies into Stats. Each time the bow's idle animation resets,
 * OnFastBowIdleReset checks the remaining ammo and, once it is spent, switches back to the primary
 * weapon shortly after. Start assigns the copies outright, so level-ups must come after Start to
 * take effect.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(FastBow))]
[RequireComponent(typeof(WeaponSlot))]
public class FastBowShotSkill : MonoBehaviour, IEquatable<ISkill>, ISkill
{
    private float cooldown = 6.5f;

    private int level;
    private bool isEnhanced;

    private Stats stats;
    private WeaponSlot weaponSlot;
    private FastBow fastBow;

    private float bowRange;
    private int bowDamage;
    private float bowPierceChance;
    private int bowAmmo;
    
    private float cooldownReductionPerLevel = 0.5f;
    private int damagePerLevel = 4;
    private float rangePerLevel = 0.5f;
    private float pierceChancePerLevel = 0.05f;
    private int ammoAt3rdLevel = 5;
    private int ammoAt5thLevel = 6;

    // ==== ISkill

    public Sprite icon;

    public string Name
    {
        get { return "FastBowShot"; }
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
        get { return 0; }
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

        fastBow = GetComponent<FastBow>();
    }

    void Start()
    {
        bowRange = fastBow.Range;
        bowDamage = fastBow.Damage;
        bowPierceChance = fastBow.PierceChance;
        bowAmmo = fastBow.Ammo;
    }

    public void Activate()
    {
        weaponSlot.EquipWeapon(fastBow);

        // Stats is overwritten rather than added to, so these four values come from this skill's
        // copies while the bow is equipped.
        stats._Ammo = bowAmmo;
        stats.Damage = bowDamage;
        stats.Range = bowRange;
        stats.PierceChance = bowPierceChance;
    }

    public void OnFastBowIdleReset()
    {
        // Ammo at or below zero ends the skill; any ammo left keeps the bow equipped until a later
        // idle reset.
        if (weaponSlot.AmmoLeft() <= 0)
        {
            // Invoke finds FinishFastBowSkill by its name string, so renaming that method breaks
            // the swap without a compile error. The swap happens 0.05 seconds later, not inside
            // this callback.
            Invoke("FinishFastBowSkill", 0.05f);
        }
    }

    private void FinishFastBowSkill()
    {
        weaponSlot.EquipPrimaryWeapon();
    }
    
    public void LevelUp()
    {
        if (!canLevelUp) return;

        if (level == 0) UseSkillsPowerStats();

        ++level;
        cooldown -= cooldownReductionPerLevel;
        bowDamage += damagePerLevel;
        bowRange += rangePerLevel;
        bowPierceChance += pierceChancePerLevel;

        // Ammo is set, not added to: 5 shots from level 3 and 6 from level 5. Levels 1, 2 and 4
        // keep the previous ammo, and Enhance leaves ammo unchanged.
        if (level == 3)
        {
            bowAmmo = ammoAt3rdLevel;
        }

        if (level == 5)
        {
            bowAmmo = ammoAt5thLevel;
        }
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
        bowDamage += damagePerLevel;
        bowRange += rangePerLevel;
        bowPierceChance += pierceChancePerLevel;
    }

    private void UseSkillsPowerStats()
    {
        var skillsPower = stats.SkillsPower;
        var damagePower = 1;
        var cooldownPower = 0.025f;
        var rangePower = 0.025f;
        var pierceChancePower = 0.005f;
        
        bowDamage += damagePower * skillsPower;
        cooldown -= cooldownPower * skillsPower;
        bowRange += rangePower * skillsPower;
        // SkillsPower 20 adds 20 damage, removes 0.5 s of cooldown, and adds 0.5 range and 0.1
        // pierce chance.
        bowPierceChance += pierceChancePower * skillsPower;
    }
}
