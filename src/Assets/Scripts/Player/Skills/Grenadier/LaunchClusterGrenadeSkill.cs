/*
 * Fires a cluster grenade at a point the player places. Hold shows the explosionPlace marker,
 * limited to range, plus a trajectory preview. Activate hides both, stores the marker position and
 * queues the launch animation. The animation then calls OnLaunchAnimationTrigger, which spends one
 * ammo and spawns the grenade with its extra sub-grenade count. The activated flag links these
 * steps, so the animation event does nothing when this skill did not start the launch. Leveling
 * adds sub-grenades, damage and range and cuts the cooldown.
 */
using UnityEngine;

[RequireComponent(typeof(Launcher))]
[RequireComponent(typeof(Stats))]
public class LaunchClusterGrenadeSkill : MonoBehaviour, ISkill {

    private int level = 0;
    private bool isEnhanced = false;

    // Required components
    private Stats stats;
    private BanditAnimationQueue animationQueue;
    private Launcher launcher;

    private float cooldown = 30.0f;

    private int damage = 50;
    private float range = 9.5f;

    /// <summary>
    /// Extra sub-grenades passed to the projectile. It starts at 0 and grows only through skills
    /// power, levels and enhancement.
    /// </summary>
    private int additionalGrenades = 0;

    private Vector3 grenadeStartingPosition;
    private Vector3 launchPosition;

    /// <summary>
    /// Set after the animation is queued and cleared on the first event, so one activation launches
    /// at most one grenade.
    /// </summary>
    private bool activated = false;

    private int launchTrigger = Animator.StringToHash("Launch");

    public ThrowTrajectoryPresentation trajectoryPresentation;
    public SkillPositionDragHelper explosionPlace;

    private float cooldownReductionPerLevel = 4.0f;
    private int additionalGrenadesPerLevel = 2;
    private int damagePerLevel = 5;
    private float rangePerLevel = 0.5f;

    public Sprite icon;

    #region ISkill implementation

    public string Name {
        get {
            return "LaunchClusterGrenade";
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
            return 2;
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
        animationQueue = GetComponent<BanditAnimationQueue>();
        launcher = GetComponent<Launcher>();
    }

	// Use this for initialization
	void Start () {
        // The launch point is captured once, at Start, from the object's position at that time, so
        // later movement does not shift it.
        this.grenadeStartingPosition = new Vector3(transform.position.x, transform.position.y - 0.2f);
	}

    public void Activate() {
        explosionPlace.Deactivate();
        trajectoryPresentation.Deactivate();
        // The target is read when Activate runs, so later marker moves do not change this shot.
        this.launchPosition = explosionPlace.transform.position;
        LaunchGrenade();
        activated = true;
    }

    void LaunchGrenade() {
        this.animationQueue.QueueTrigger(launchTrigger);

        explosionPlace.Deactivate();
    }

    /// <summary>
    /// OnLaunchAnimationTrigger is called from animation trigger
    /// </summary>
    public void OnLaunchAnimationTrigger() {
        if (!activated) {
            return;
        }
        activated = false;

        // Ammo is spent when the grenade actually launches, not when Activate is called.
        stats._Ammo -= 1;
        ClusterGrenadeProjectile.CreateGrenade(this.gameObject, grenadeStartingPosition, launchPosition, damage, additionalGrenades);
    }

    public void LevelUp() {
        if (!canLevelUp) {
            return;
        }
        if(level == 0) {
            UseSkillsPowerStats();
        }
        ++this.level;
        this.cooldown -= this.cooldownReductionPerLevel;
        // Each level adds two sub-grenades. At level 5 with no skills power, that is 10
        // sub-grenades, damage 75 and cooldown 10.
        this.additionalGrenades += additionalGrenadesPerLevel;
        this.damage += damagePerLevel;
        this.range += this.rangePerLevel;
    }

    public void Hold() {
        // Hold passes the current range on each call, so range gained from levels applies on the
        // next hold.
        explosionPlace.Activate(range);
        trajectoryPresentation.Activate(35.0f, 3.5f, grenadeStartingPosition, explosionPlace.gameObject);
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
        this.additionalGrenades += additionalGrenadesPerLevel;
        this.damage += damagePerLevel;
        this.range += this.rangePerLevel;
    }

    private void UseSkillsPowerStats() {
        int skillsPower = stats.SkillsPower;
        int damageMultiplier = 2; // 2 damage per skill power => level 25 + level 50 = 125
        float cooldownMultiplier = 0.1f; // 0.1% for each skill power => level 25 + level 50 = 12.5
        this.damage += stats.AdditionalDamage;
        // AdditionalRange is read once here, on the first level-up; later changes to it are not
        // picked up.
        this.range += stats.AdditionalRange;
        this.damage += damageMultiplier * skillsPower;
        this.cooldown -= cooldownMultiplier * skillsPower;
        // SkillsPower 10 adds 20 damage, takes 1 second off the cooldown and adds 2 sub-grenades
        // (10 / 4 rounds down).
        this.additionalGrenades += skillsPower / 4; // + 6 additional grenades for 25 + 50
    }
}
