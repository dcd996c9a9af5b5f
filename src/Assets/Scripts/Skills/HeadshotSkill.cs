/*
 * Fires a single high-damage sniper projectile as a skill. Activate plays the aim sound and queues
 * the animation trigger. The animation event onHeadshotAnimationTrigger then aims at the next
 * target within range through Shooter, plays the owner's attack sound and spawns a
 * HeadshotProjectile with the current damage and range. RequireWeapon reports the attached
 * SniperRifle's name. LevelUp and Enhance apply the same cooldown and damage steps, and the first
 * LevelUp also adds the owner's SkillsPower once.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(BanditAttack))]
[RequireComponent(typeof(SniperRifle))]
[RequireComponent(typeof(Shooter))]
public class HeadshotSkill : MonoBehaviour, IEquatable<ISkill>, ISkill
{
    private float cooldown = 15f;

    private int level;
    private bool isEnhanced;

    private Stats stats;
    private BanditAnimationQueue animationQueue;
    private Shooter shooter;
    private BanditAttack banditAttack;
    private SniperRifle sniperRifle;

    private int headshotTrigger = Animator.StringToHash("Headshot");

    private int damage = 250;
    private float range = 18f;
    private float accuracy = 1f;

    private float cooldownReductionPerLevel = 1.5f;
    private int damagePerLevel = 150;

    /// <summary>
    /// Velocity used when no target is found within range.
    /// </summary>
    private Vector2 velocity = new Vector2(25, -0.01f);

    // ==== ISkill

    public Sprite icon;

    public string Name
    {
        get { return "Headshot"; }
    }

    public string RequireWeapon
    {
        get { return sniperRifle.Name; }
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
        // The skill level is capped at 5, and reaching skill level n needs stats.Level of at least
        // n.
        get { return level != 5 && stats.Level > level; }
    }

    //===

    void Awake()
    {
        stats = GetComponent<Stats>();
        animationQueue = GetComponent<BanditAnimationQueue>();

        shooter = GetComponent<Shooter>();
        banditAttack = GetComponent<BanditAttack>();
        sniperRifle = GetComponent<SniperRifle>();

        audioSource = GetComponent<AudioSource>();
    }

    private AudioSource audioSource;

    public AudioClip aimSound;

    public void Activate()
    {
        audioSource.PlayOneShot(aimSound);
        animationQueue.QueueTrigger(headshotTrigger);
    }

    public void Hold()
    {
    }

    public void onHeadshotAnimationTrigger()
    {
        var target = banditAttack.GetNextTarget(range);

        var velocityToTarget = this.velocity;
        if (target != null)
        {
            velocityToTarget = shooter.GetProjectileVelocityToTarget(target.transform.position, accuracy);
        }
        
        audioSource.PlayOneShot(stats.AttackSound);
        HeadshotProjectile.CreateProjectile(
            gameObject,
            transform.position,
            velocityToTarget,
            damage,
            range
        );
    }    
    
    public void LevelUp()
    {
        if (!canLevelUp) return;

        // Only the level-up from 0 applies SkillsPower.
        if (level == 0) UseSkillsPowerStats();

        ++level;
        // At level 5 without enhancement or skill power, the cooldown is 15 − 5 × 1.5 = 7.5 s and
        // damage is 250 + 5 × 150 = 1000.
        cooldown -= cooldownReductionPerLevel;
        damage += damagePerLevel;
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
    }

    private void UseSkillsPowerStats()
    {
        var skillsPower = stats.SkillsPower;
        var damagePower = 10;
        var cooldownPower = 0.05f;

        // damagePower is 10 here, so SkillsPower 10 adds 100 damage and removes 0.5 s of cooldown.
        damage += damagePower * skillsPower;
        cooldown -= cooldownPower * skillsPower;
    }
}
