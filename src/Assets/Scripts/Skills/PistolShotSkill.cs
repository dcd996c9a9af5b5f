/*
 * Fires a burst of pistol shots as a skill. Start copies the pistol's range, damage and
 * pass-through count. Activate sets the shooting flag, queues the trigger and loads shotsRemaining
 * from the pistol's ammo. Each animation event OnPistolShotAnimationTrigger fires one Projectile
 * and counts down until the flag is cleared. Shots aim at the next target in range through
 * Shooter, or fly forward with random vertical spread when none is found. Accuracy and pierce
 * chance are read live from Pistol, while range, damage and pass-through count come from the
 * leveled copies.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(Pistol))]
[RequireComponent(typeof(Shooter))]
public class PistolShotSkill : MonoBehaviour, IEquatable<ISkill>, ISkill
{
    private float cooldown = 6.5f;

    private int level;
    private bool isEnhanced;

    private Stats stats;
    private BanditAnimationQueue animationQueue;
    private BanditAttack banditAttack;
    private Shooter shooter;
    private Pistol pistol;
    
    private int pistolShotTrigger = Animator.StringToHash("PistolShot");
    private int pistolShootingBoolean = Animator.StringToHash("PistolShooting");

    private Vector3 projectileVelocity;
    /// <summary>
    /// Set in Activate and reduced by one per animation event; the burst ends when it reaches zero.
    /// </summary>
    private int shotsRemaining;

    private float pistolRange;
    private int pistolDamage;
    private int projectileGoThroughCount;
    
    private float cooldownReductionPerLevel = 0.5f;
    private int damagePerLevel = 5;
    private float rangePerLevel = 0.5f;
    private int projectileGoThroughCountAt3rdLevel = 2;
    private int projectileGoThroughCountAt5thLevel = 3;

    // ==== ISkill

    public Sprite icon;

    public string Name
    {
        get { return "PistolShot"; }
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
        animationQueue = GetComponent<BanditAnimationQueue>();

        banditAttack = GetComponent<BanditAttack>();
        shooter = GetComponent<Shooter>();
        pistol = GetComponent<Pistol>();

        audioSource = GetComponent<AudioSource>();
    }

    private AudioSource audioSource;

    public AudioClip shotSound;

    void Start()
    {
        pistolRange = pistol.Range;
        pistolDamage = pistol.Damage;
        // Start assigns these outright, so a LevelUp applied before Start would be overwritten.
        projectileGoThroughCount = pistol.ProjectileGoThroughCount;
    }

    public void Activate()
    {
        animationQueue.SetBoolean(pistolShootingBoolean, true);
        animationQueue.QueueTrigger(pistolShotTrigger);

        // The burst size comes straight from the pistol at activation, so leveling the skill does
        // not change it.
        shotsRemaining = pistol.Ammo;
    }

    public void OnPistolShotAnimationTrigger()
    {
        var target = banditAttack.GetNextTarget(pistolRange);

        Vector3 velocityToTarget;
        if (target != null)
        {
            velocityToTarget = shooter.GetProjectileVelocityToTarget(target.transform.position, pistol.Accuracy);
        }
        else
        {
            // Fallback aim: 25 units forward with a vertical part drawn between −1 and 1, so
            // untargeted shots spread.
            velocityToTarget = new Vector3(25, UnityEngine.Random.Range(-1f, 1f));
        }

        audioSource.PlayOneShot(shotSound);

        Projectile.CreateProjectile(
            gameObject,
            transform.position,
            velocityToTarget,
            pistolDamage,
            projectileGoThroughCount,
            pistolRange,
            pistol.PierceChance
        );

        shotsRemaining--;
        // Clearing the flag on the last shot is what ends the burst. With ammo 3, the flag clears
        // on the third event.
        if (shotsRemaining == 0)
        {
            animationQueue.SetBoolean(pistolShootingBoolean, false);
        }
    }

    public void LevelUp()
    {
        if (!canLevelUp) return;

        if (level == 0) UseSkillsPowerStats();

        ++level;
        cooldown -= cooldownReductionPerLevel;
        pistolRange += rangePerLevel;
        pistolDamage += damagePerLevel;

        // The pass-through count is set, not added to: 2 from level 3 and 3 from level 5. Enhance
        // leaves it alone.
        if (level == 3)
        {
            projectileGoThroughCount = projectileGoThroughCountAt3rdLevel;
        }

        if (level == 5)
        {
            projectileGoThroughCount = projectileGoThroughCountAt5thLevel;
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
        pistolRange += rangePerLevel;
        pistolDamage += damagePerLevel;
    }

    private void UseSkillsPowerStats()
    {
        var skillsPower = stats.SkillsPower;
        var damagePower = 1;
        var cooldownPower = 0.05f;
        var rangePower = 0.1f;
        
        pistolDamage += damagePower * skillsPower;
        cooldown -= cooldownPower * skillsPower;
        // SkillsPower 10 adds 10 damage and 1 unit of range, and removes 0.5 s of cooldown.
        pistolRange += rangePower * skillsPower;
    }
}
