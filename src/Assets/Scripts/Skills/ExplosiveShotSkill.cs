/*
 * Fires an explosive crossbow projectile as a skill. Activate queues the animation trigger, and
 * the animation event onExplosiveShotAnimationTrigger picks the next target within range and aims
 * at it through Shooter. It then plays the owner's attack sound and spawns an ExplosiveProjectile
 * carrying mainDamage, range and the count of additional small explosions. RequireWeapon reports
 * the attached Crossbow's name. LevelUp and Enhance share the same increments, and the first
 * LevelUp also applies the owner's SkillsPower once.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(BanditAttack))]
[RequireComponent(typeof(Crossbow))]
[RequireComponent(typeof(Shooter))]
public class ExplosiveShotSkill : MonoBehaviour, IEquatable<ISkill>, ISkill
{
    private float cooldown = 30f;

    private int level;
    private bool isEnhanced;

    private Stats stats;
    private BanditAnimationQueue animationQueue;
    private Shooter shooter;
    private BanditAttack banditAttack;
    private Crossbow crossbow;

    private int explosiveShotTrigger = Animator.StringToHash("ExplosiveShot");

    private int additionalSmallExplosions = 3;
    private int mainDamage = 75;
    private float range = 12f;
    private float accuracy = 1f;

    private float cooldownReductionPerLevel = 3f;
    private int additionalSmallExplosionsPerLevel = 1;
    private int damagePerLevel = 15;

    /// <summary>
    /// Launch velocity used when no target is in range: mostly horizontal with a slight downward
    /// component.
    /// </summary>
    private Vector2 velocity = new Vector2(25, -0.01f);

    // ==== ISkill

    public Sprite icon;

    public string Name
    {
        get { return "ExplosiveShot"; }
    }

    public string RequireWeapon
    {
        get { return crossbow.Name; }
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
        // Allows at most 5 skill levels, and each new level needs a character level above the
        // current skill level. Reaching skill level 3 therefore needs stats.Level of at least 3.
        get { return level != 5 && stats.Level > level; }
    }

    //===

    void Awake()
    {
        stats = GetComponent<Stats>();
        animationQueue = GetComponent<BanditAnimationQueue>();
        shooter = GetComponent<Shooter>();
        banditAttack = GetComponent<BanditAttack>();
        crossbow = GetComponent<Crossbow>();
        audioSource = GetComponent<AudioSource>();
    }

    private AudioSource audioSource;

    public void Activate()
    {
        animationQueue.QueueTrigger(explosiveShotTrigger);
    }

    public void Hold()
    {
    }

    public void onExplosiveShotAnimationTrigger()
    {
        // The target search uses the same range value that is later handed to the projectile.
        var target = banditAttack.GetNextTarget(range);

        var velocityToTarget = this.velocity;
        // With no target found, the projectile still fires using the fixed velocity instead of the
        // shot being skipped.
        if (target != null)
        {
            velocityToTarget = shooter.GetProjectileVelocityToTarget(target.transform.position, accuracy);
        }

        audioSource.PlayOneShot(stats.AttackSound);
        ExplosiveProjectile.CreateProjectile(
            gameObject,
            transform.position,
            velocityToTarget,
            mainDamage,
            range,
            additionalSmallExplosions
        );
    }    
    
    public void LevelUp()
    {
        if (!canLevelUp) return;

        // SkillsPower is folded in only on the first level-up, from level 0.
        if (level == 0) UseSkillsPowerStats();

        ++level;
        cooldown -= cooldownReductionPerLevel;
        additionalSmallExplosions += additionalSmallExplosionsPerLevel;
        mainDamage += damagePerLevel;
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

        // The isEnhanced flag makes Enhance a one-time bonus equal to one extra level's
        // increments.
        isEnhanced = true;

        cooldown -= cooldownReductionPerLevel;
        additionalSmallExplosions += additionalSmallExplosionsPerLevel;
        mainDamage += damagePerLevel;
    }

    private void UseSkillsPowerStats()
    {
        var skillsPower = stats.SkillsPower;
        var damagePower = 1;
        var cooldownPower = 0.1f;

        mainDamage += damagePower * skillsPower;
        cooldown -= cooldownPower * skillsPower;
        // With SkillsPower 10, mainDamage gains 10 and the cooldown drops by 1 second (0.1 × 10).
        // Small explosions gain 2 through integer division.
        additionalSmallExplosions += skillsPower / 4;
    }
}
