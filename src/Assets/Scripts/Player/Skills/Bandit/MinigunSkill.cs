/*
 * Runs a hold-to-fire automatic gun. Hold turns firing on by setting the animator's MinigunActive
 * flag and queuing the minigun trigger. Activate, whether called directly or by the timer set
 * maxDuration seconds after Hold, clears the flag. Each shot comes from the animation calling
 * onMinigunAnimationTrigger. That method aims at BanditAttack's next target within range, or fires
 * forward with random vertical spread when no target is found. Leveling and enhancing add damage
 * and cut the cooldown, and the first level-up also applies skills power.
 */
using UnityEngine;

[RequireComponent(typeof(Stats))]
[RequireComponent(typeof(Shooter))]
[RequireComponent(typeof(BanditAttack))]
public class MinigunSkill : MonoBehaviour, ISkill {

    private int level = 0;
    private bool isEnhanced = false;

    // Required components
    private Stats stats;
    private Animator anim;
    private BanditAnimationQueue animationQueue;
    private Shooter shooter;
    private BanditAttack banditAttack;

    /// <summary>
    /// Tracks whether firing is on, so extra Hold calls while firing do nothing and do not restart
    /// the timer.
    /// </summary>
    private bool active = false;

    private float cooldown = 45.0f;

    private int minigunTrigger = Animator.StringToHash("Minigun");
    private int minigunActiveBoolean = Animator.StringToHash("MinigunActive");

    private int damage = 5;
    private float range = 12.0f;
    private float accuracy = 0.6f;
    private float maxDuration = 5.0f;

    public AudioClip shotSound;

    private float cooldownReductionPerLevel = 5.0f;
    private int damagePerLevel = 5;

    /// <summary>
    /// Each shot's volume is picked at random between these two bounds.
    /// </summary>
    private float volLowRange = 0.5f;
    private float volHighRange = 1.0f;

    public Sprite icon;

    private AudioSource audioSource;

    #region ISkill implementation

    public string Name {
        get {
            return "Minigun";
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
            return 1;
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
            return this.level != 5 && stats.Level > level;
        }
    }

    #endregion

    void Awake() {
        stats = GetComponent<Stats>();
        anim = GetComponent<Animator>();
        animationQueue = GetComponent<BanditAnimationQueue>();
        shooter = GetComponent<Shooter>();
        banditAttack = GetComponent<BanditAttack>();
        audioSource = GetComponent<AudioSource>();
    }

    public void Activate() {
        // Cancelling the timed self-call means a direct stop leaves no pending stop that would
        // fire later during a new burst.
        CancelInvoke("Activate");
        active = false;
        anim.SetBool(minigunActiveBoolean, active);
    }

    public void Hold() {
        if(active) {
            return;
        }
        // Hold arms a timer that calls Activate after maxDuration, which caps one burst at 5
        // seconds at the base values.
        CancelInvoke("Activate");
        active = true;
        anim.SetBool(minigunActiveBoolean, active);
        animationQueue.QueueTrigger(minigunTrigger);
        Invoke("Activate", maxDuration);
    }

    /// <summary>
    /// OnMinigunAnimationTrigger is called from animation trigger
    /// </summary>
    public void onMinigunAnimationTrigger() {
        GameObject target = banditAttack.GetNextTarget(range);
        Vector3 vel;
        if(target != null) {
            vel = shooter.GetProjectileVelocityToTarget(target.transform.position, accuracy);
        }
        else {
            // With no target, the bullet gets an x velocity of 25 and a random y velocity between
            // -4 and 4.
            vel = new Vector3(25.0f, Random.Range(-4.0f, 4.0f));
        }
        
        audioSource.PlayOneShot(shotSound, Random.Range(volLowRange, volHighRange));
        // The spawn point sits 0.2 units below this object. Damage is read per shot, so level-ups
        // apply mid-burst.
        Projectile.CreateProjectile(gameObject, new Vector3(transform.position.x, transform.position.y - 0.2f), vel, damage, 0, range, 0.0f, "Projectile Back");
    }

    public void LevelUp() {
        if (!canLevelUp) {
            return;
        }
        if(level == 0) {
            // With SkillsPower 10, the first level-up gives +5 damage and a 1.5 second cooldown
            // cut, on top of the regular step.
            UseSkillsPowerStats();
        }
        ++this.level;
        this.cooldown -= this.cooldownReductionPerLevel;
        this.damage += this.damagePerLevel;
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
        this.cooldown -= this.cooldownReductionPerLevel;
        this.damage += this.damagePerLevel;
    }

    private void UseSkillsPowerStats() {
        int skillsPower = stats.SkillsPower;
        float cooldownMultiplier = 0.15f;
        this.damage += skillsPower / 2;
        this.cooldown -= cooldownMultiplier * skillsPower;
    }
}
