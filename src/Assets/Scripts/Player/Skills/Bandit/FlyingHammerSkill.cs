/*
 * Throws a stunning hammer. Activate plays the throw sound and queues the hammer animation. The
 * animation event OnHammerAnimationTrigger then spawns the projectile with the current damage,
 * range and stun duration. Level-ups are gated by owner level in steps of four; each one adds
 * damage and cuts the cooldown, and levels 3 and 5 lengthen the stun. The first level-up also
 * applies skills power.
 */
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class FlyingHammerSkill : MonoBehaviour, ISkill {

    private int level = 0;
    private bool isEnhanced = false;

    // Required components
    private Stats stats;
    private AudioSource audioSource;
    private BanditAnimationQueue animationQueue;

    private float cooldown = 120.0f;

    private int hammerTrigger = Animator.StringToHash("Hammer");

    private int damage = 50;
    private float range = 17.0f;
    private float stunDuration = 1.0f;

    public AudioClip shotSound;

    private float cooldownReductionPerLevel = 15.0f;
    private int damagePerLevel = 100;

    private float stunDurationAt3rdLevel = 1.25f;
    private float stunDurationAt5thLevel = 1.5f;

    public Sprite icon;

    #region ISkill implementation

    public string Name {
        get {
            return "FlyingHammer";
        }
    }

    public string RequireWeapon {
        get {
            return string.Empty;
        }
    }

    public float Cooldown {
        get {
            return this.cooldown;
        }
    }

    public bool IsRequireAmmo {
        get {
            return false;
        }
    }

    public bool SupportDrag {
        get {
            return false;
        }
    }

    public Sprite Icon {
        get {
            return icon;
        }
    }

    public int Slot {
        get {
            return 3;
        }
    }

    public int Level {
        get {
            return level;
        }
    }

    public bool CanLevelUp {
        get {
            return this.canLevelUp;
        }
    }

    public bool IsEnhanced {
        get {
            return this.isEnhanced;
        }
    }

    private bool canLevelUp {
        get {
            // Each skill level needs four owner levels. Level 1 needs owner level 4 and level 2
            // needs 8, up to level 5 needing 20, after which the cap stops further level-ups.
            return this.level != 5 && stats.Level >= (level + 1)*4;
        }
    }

    #endregion

    void Awake() {
        stats = GetComponent<Stats>();
        animationQueue = GetComponent<BanditAnimationQueue>();
        audioSource = GetComponent<AudioSource>();
    }

    public void Activate() {
        audioSource.PlayOneShot(shotSound);
        animationQueue.QueueTrigger(hammerTrigger);
    }


    /// <summary>
    /// OnHammerAnimationTrigger is called from animation trigger
    /// </summary>
    public void OnHammerAnimationTrigger() {
        // Values are read when the animation event fires, so a level-up between Activate and the
        // event already affects this throw.
        FlyingHammerProjectile.CreateProjectile(gameObject, transform.position, damage, range, stunDuration);
    }

    public void LevelUp() {
        if (!canLevelUp) {
            return;
        }
        if(level == 0) {
            // With SkillsPower 10, the first level-up adds 30 damage and cuts 5 seconds from the
            // cooldown before the regular step.
            UseSkillsPowerStats();
        }
        ++this.level;
        this.cooldown -= cooldownReductionPerLevel;
        this.damage += this.damagePerLevel;

        // Stun time is set rather than added. It is 1.0 at levels 1 and 2, 1.25 at levels 3 and 4,
        // and 1.5 at level 5.
        if(this.level == 3) {
            this.stunDuration = this.stunDurationAt3rdLevel;
        }

        if(this.level == 5) {
            this.stunDuration = this.stunDurationAt5thLevel;
        }
    }

    public void Hold() {
    }

    public bool Equals(ISkill other) {
        if(other == null) {
            return false;
        }
        return Name.Equals(other.Name);
    }

    public void Enhance() {
        if (this.isEnhanced) {
            return;
        }
        this.isEnhanced = true;
        // Enhance gives one level's damage and cooldown step but not the stun upgrades, which
        // depend only on the level.
        this.cooldown -= this.cooldownReductionPerLevel;
        this.damage += this.damagePerLevel;
    }

    private void UseSkillsPowerStats() {
        int skillsPower = stats.SkillsPower;
        int damageMultiplier = 3;
        float cooldownMultiplier = 0.5f;
        this.damage += damageMultiplier * skillsPower;
        this.cooldown -= cooldownMultiplier * skillsPower;
    }
}
