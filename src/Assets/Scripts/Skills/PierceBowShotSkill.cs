/*
 * Fires a charged piercing arrow whose damage scales with how far a position helper has travelled.
 * Hold sets the ready flag, passes positionHelperRange and positioningVelocity to the helper, and
 * queues the charge animation. Activate stops the helper and measures its distance from the owner.
 * It turns that distance into a fraction of maxDamage, forces the shoot trigger and spawns a
 * PiercingArrowProjectile that uses the distance as its range. Start records the helper's distance
 * at scene start as the baseline for that ratio.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(WeaponSlot))]
public class PierceBowShotSkill : MonoBehaviour, IEquatable<ISkill>, ISkill
{
    private float cooldown = 45f;

    private int level;
    private bool isEnhanced;

    private Stats stats;
    private BanditAnimationQueue animationQueue;
    
    private int pierceShotChargeTrigger = Animator.StringToHash("PierceShotCharge");
    private int pierceShotShootTrigger = Animator.StringToHash("PierceShotShoot");
    private int pierceShotReadyBoolean = Animator.StringToHash("PierceShotReady");

    private int maxDamage = 200;
    /// <summary>
    /// Distance from the owner to the helper, measured in Start.
    /// </summary>
    private float initialRange;
    private float maxRange;

    private float positionHelperRange = 7f;

    public SkillPositionHelper pierceArrowPositionHelper;

    private float cooldownReductionPerLevel = 5f;
    private int damagePerLevel = 50;
    private float rangePerLevel = 0.5f;
    private float velocityIncPerLevel = 0.5f;

    private Vector2 positioningVelocity = new Vector2(5,0);

    // ==== ISkill

    public Sprite icon;

    public string Name
    {
        get { return "PierceBowShot"; }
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
        get { return 1; }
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
        animationQueue = GetComponent<BanditAnimationQueue>();
    }

    void Start()
    {
        CalculateRange();
    }

    private void CalculateRange()
    {
        // Measured in Start, so it reflects where the helper sits when the component starts.
        initialRange = Vector2.Distance(transform.position, pierceArrowPositionHelper.transform.position);
        maxRange = initialRange + positionHelperRange;
    }

    public void Activate()
    {
        pierceArrowPositionHelper.Deactivate();

        var travelledRange = Vector2.Distance(transform.position, pierceArrowPositionHelper.transform.position);
        // maxRange is recomputed here because LevelUp and Enhance grow positionHelperRange after
        // Start has run.
        maxRange = initialRange + positionHelperRange;
        // Damage is maxDamage × travelled / maxRange, capped at a ratio of 1. With initialRange 2,
        // positionHelperRange 7 and the helper 4.5 away, this is round(200 × 4.5 / 9) = 100.
        // Math.Round rounds .5 cases to the even integer.
        var damage = (int)Math.Round(maxDamage * Math.Min(travelledRange / maxRange, 1));

        animationQueue.ForceTrigger(pierceShotShootTrigger);
        animationQueue.SetBoolean(pierceShotReadyBoolean, false);

        // The projectile's range is the measured helper distance, not maxRange.
        PiercingArrowProjectile.CreateProjectile(
            gameObject,
            transform.position,
            damage,
            travelledRange
        );
    }

    public void Hold()
    {
        animationQueue.SetBoolean(pierceShotReadyBoolean, true);

        pierceArrowPositionHelper.Activate(positionHelperRange, positioningVelocity);
        animationQueue.QueueTrigger(pierceShotChargeTrigger);
    }

    public void LevelUp()
    {
        if (!canLevelUp) return;

        if (level == 0) UseSkillsPowerStats();

        ++level;
        cooldown -= cooldownReductionPerLevel;
        maxDamage += damagePerLevel;
        positionHelperRange += rangePerLevel;
        // Only the x component grows, by 0.5 per level or enhancement; a new Vector2 is built
        // because the vector is a value.
        positioningVelocity = new Vector2(positioningVelocity.x + velocityIncPerLevel, 0);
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
        maxDamage += damagePerLevel;
        positionHelperRange += rangePerLevel;
        positioningVelocity = new Vector2(positioningVelocity.x + velocityIncPerLevel, 0);
    }

    private void UseSkillsPowerStats()
    {
        var skillsPower = stats.SkillsPower;
        var damagePower = 5;
        var cooldownPower = 0.15f;

        maxDamage += damagePower * skillsPower;
        cooldown -= cooldownPower * skillsPower;
    }
}
