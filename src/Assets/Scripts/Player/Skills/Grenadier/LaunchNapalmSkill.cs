/*
 * Grenadier skill that lobs a napalm projectile at a dragged target. Hold shows the target marker,
 * limited to range, and the throw arc. Activate hides them, stores the target, queues the launch
 * animation and arms the skill. The animation later calls OnLaunchAnimationTrigger, which spends
 * one ammo and creates the projectile. LevelUp and Enhance each add one step of cooldown cut and
 * damage, fire, duration and range gains, and the first level-up also folds in the bandit's skills
 * power and extra damage and range.
 */
using UnityEngine;

[RequireComponent(typeof(Launcher))]
[RequireComponent(typeof(Stats))]
public class LaunchNapalmSkill : MonoBehaviour, ISkill {

    private int level = 0;
    private bool isEnhanced = false;

    // Required components
    private Stats stats;
    private BanditAnimationQueue animationQueue;
    private Launcher launcher;

    private float cooldown = 20.0f;

    private int initialDamage = 40;
    private int fireDamage = 10;
    private float duration = 4.0f;
    private float range = 9.5f;

    private Vector3 napalmStartingPosition;
    private Vector3 launchPosition;

    private bool activated = false;

    private int launchTrigger = Animator.StringToHash("Launch");

    public ThrowTrajectoryPresentation trajectoryPresentation;
    public SkillPositionDragHelper explosionPlace;

    private float cooldownReductionPerLevel = 2.0f;
    private int damagePerLevel = 5;
    private int fireDamagePerLevel = 2;
    private float durationPerLevel = 0.5f;
    private float rangePerLevel = 0.5f;

    public Sprite icon;

    #region ISkill implementation

    public string Name {
        get {
            return "LaunchNapalm";
        }
    }

    public string RequireWeapon {
        get {
            return launcher.Name;
        }
    }

    public float Cooldown {
        get {
            return this.cooldown;
        }
    }

    public bool IsRequireAmmo {
        get {
            return true;
        }
    }

    public bool SupportDrag {
        get {
            return true;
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
            // Capped at level 5 and at the bandit's own level, so a level-2 bandit can raise the
            // skill to 2 at most.
            return this.level != 5 && stats.Level > level;
        }
    }

    #endregion

    void Awake() {
        stats = GetComponent<Stats>();
        animationQueue = GetComponent<BanditAnimationQueue>();
        launcher = GetComponent<Launcher>();
    }

    // Use this for initialization
    void Start () {
        // The launch point is taken once, 0.2 below the bandit, so every projectile starts from
        // that stored point.
        this.napalmStartingPosition = new Vector3(transform.position.x, transform.position.y - 0.2f);
    }

    public void Activate() {
        explosionPlace.Deactivate();
        trajectoryPresentation.Deactivate();
        this.launchPosition = explosionPlace.transform.position;
        LaunchNapalm();
        activated = true;
    }

    void LaunchNapalm() {
        this.animationQueue.QueueTrigger(launchTrigger);

        explosionPlace.Deactivate();
    }

    /// <summary>
    /// OnLaunchAnimationTrigger is called from animation trigger
    /// </summary>
    public void OnLaunchAnimationTrigger() {
        // An animation event with no pending activation does nothing; clearing the flag makes each
        // Activate launch a single projectile.
        if (!activated) {
            return;
        }
        activated = false;

        stats._Ammo -= 1;
        MolotovProjectile.CreateObject(this.gameObject, napalmStartingPosition, launchPosition, initialDamage, fireDamage, duration, true);
    }

    public void LevelUp() {
        if (!canLevelUp) {
            return;
        }
        // The bandit's skills power and extra damage and range are applied once, on the first
        // level-up, before that level's own gains.
        if(level == 0) {
            UseSkillsPowerStats();
        }
        ++this.level;
        // With skills power 10, the first level-up gives cooldown 20 - 1 - 2 = 17 and fire damage
        // 10 + 2 + 2 = 14, and adds 20 + 5 plus AdditionalDamage to the initial damage of 40.
        this.cooldown -= this.cooldownReductionPerLevel;
        this.initialDamage += damagePerLevel;
        this.fireDamage += fireDamagePerLevel;
        this.duration += durationPerLevel;
        this.range += this.rangePerLevel;
    }

    public void Hold() {
        // Only shows where the napalm would land; nothing is launched until Activate.
        explosionPlace.Activate(range);
        trajectoryPresentation.Activate(35.0f, 3.5f, napalmStartingPosition, explosionPlace.gameObject);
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
        // Adds one more level's worth of gains, once, and is not limited by the level cap.
        this.isEnhanced = true;
        this.cooldown -= this.cooldownReductionPerLevel;
        this.initialDamage += damagePerLevel;
        this.fireDamage += fireDamagePerLevel;
        this.duration += durationPerLevel;
        this.range += this.rangePerLevel;
    }

    private void UseSkillsPowerStats() {
        int skillsPower = stats.SkillsPower;
        int damageMultiplier = 2; // 2 damage per skill power
        float cooldownMultiplier = 0.1f; // 0.1% for each skill power
        this.initialDamage += stats.AdditionalDamage;
        this.range += stats.AdditionalRange;
        this.initialDamage += damageMultiplier * skillsPower;
        // The cooldown drops by 0.1 seconds for each point of skills power.
        this.cooldown -= cooldownMultiplier * skillsPower;
        // Integer division: each full 5 points of skills power add 1 fire damage, so 14 gives 2.
        this.fireDamage += skillsPower / 5;
    }
}
