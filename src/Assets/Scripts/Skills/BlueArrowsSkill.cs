/*
 * Rains falling arrows as a skill. Activate only queues an animation trigger, and the animation
 * later calls OnBlueArrowsAnimationTrigger. That method plays the shot sound and spawns
 * blueArrowsPerShot arrows at random points on the spawn line, each dealing blueArrowDamage.
 * LevelUp and Enhance both raise damage and arrow count and lower the cooldown by the same
 * per-level steps, and the first LevelUp also folds in the owner's SkillsPower once. Skills
 * compare equal by Name alone.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(Stats))]
public class BlueArrowsSkill : MonoBehaviour, IEquatable<ISkill>, ISkill
{
    private float cooldown = 70f;

    private int level;
    private bool isEnhanced;

    private Stats stats;
    private BanditAnimationQueue animationQueue;
    
    public BlueArrowsSpawnLine blueArrowsSpawnLine;

    private int blueArrowsTrigger = Animator.StringToHash("BlueArrows");

    private int blueArrowDamage = 50;
    private int blueArrowsPerShot = 5;
    
    private float cooldownReductionPerLevel = 5f;
    private int blueArrowsPerLevel = 3;
    private int damagePerLevel = 20;

    // ==== ISkill

    public Sprite icon;

    public string Name
    {
        get { return "BlueArrows"; }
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
        get { return 3; }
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
        // Caps the skill level at 5 and needs four character levels per next skill level: going
        // from skill level 1 to 2 needs stats.Level of at least 8.
        get { return level != 5 && stats.Level >= ((level + 1) * 4); }
    }

    //===

    void Awake()
    {
        stats = GetComponent<Stats>();
        animationQueue = GetComponent<BanditAnimationQueue>();
        audioSource = GetComponent<AudioSource>();
    }

    private AudioSource audioSource;

    public AudioClip shotSound;

    public void Activate()
    {
        // No arrows spawn here; they appear only when the animation event fires
        // OnBlueArrowsAnimationTrigger.
        animationQueue.QueueTrigger(blueArrowsTrigger);
    }

    public void OnBlueArrowsAnimationTrigger()
    {
        audioSource.PlayOneShot(shotSound);

        for (int i = 0; i < blueArrowsPerShot; ++i)
        {
            BlueFallingArrow.CreateBlueFallingArrow(gameObject, blueArrowsSpawnLine.RandomSpawnPosition(), blueArrowDamage);
        }
    }    
    
    public void LevelUp()
    {
        if (!canLevelUp) return;

        // SkillsPower is applied only on the level-up from 0, so later changes to SkillsPower are
        // not picked up.
        if (level == 0) UseSkillsPowerStats();

        ++level;
        cooldown -= cooldownReductionPerLevel;
        blueArrowDamage += damagePerLevel;
        blueArrowsPerShot += blueArrowsPerLevel;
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

        // Enhance adds one more step of the per-level bonuses, and the isEnhanced guard limits it
        // to a single use.
        cooldown -= cooldownReductionPerLevel;
        blueArrowDamage += damagePerLevel;
        blueArrowsPerShot += blueArrowsPerLevel;
    }

    private void UseSkillsPowerStats()
    {
        var skillsPower = stats.SkillsPower;
        var damagePower = 1;
        var cooldownPower = 0.5f;

        blueArrowDamage += damagePower * skillsPower;
        cooldown -= cooldownPower * skillsPower;
        // This is integer division: SkillsPower 10 adds 2 arrows, and anything below 4 adds none.
        // With the same value, damage gains 10 and the cooldown drops by 5 seconds.
        blueArrowsPerShot += skillsPower/4;
    }
}
