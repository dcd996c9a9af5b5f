/*
 * Fires a volley of napalm cluster grenades along a row. Start sets the first target
 * GRENADES_COUNT gaps to the right of the explosionPlace marker. Activate resets the target there
 * and queues the LaunchUlti animation. Each animation call to
 * OnLaunchNapalmClusterUltiAnimationTrigger launches one projectile and moves the target two units
 * left. Each projectile carries initial damage, a sub-grenade count, fire damage and fire
 * duration. Level-ups need four owner levels per rank and raise all of these except duration while
 * cutting the cooldown; the first also applies AdditionalDamage and skills power.
 */
using UnityEngine;

[RequireComponent(typeof(Launcher))]
public class LaunchNapalmClusterUltiSkill : MonoBehaviour, ISkill {

    private int level = 0;
    private bool isEnhanced = false;

    // Required components
    private Stats stats;
    private BanditAnimationQueue animationQueue;
    private Launcher launcher;

    private float cooldown = 120.0f;

    private int initialDamage = 50;
    private int fireDamage = 10;
    /// <summary>
    /// Fire duration is passed to every projectile, and leveling and enhancement never change it.
    /// </summary>
    private float duration = 5.0f;

    private int additionalGrenades = 0;

    private Vector3 targetStartingPosition;
    private Vector3 targetPosition;
    private int GRENADES_COUNT = 6;

    private int launchTrigger = Animator.StringToHash("LaunchUlti");

    public SkillPositionDragHelper explosionPlace;

    private float cooldownReductionPerLevel = 15.0f;
    private int additionalGrenadesPerLevel = 2;
    private int damagePerLevel = 10;
    private int fireDamagePerLevel = 2;

    /// <summary>
    /// Horizontal gap between successive targets in the volley.
    /// </summary>
    private float targetPositionDiff = 2.0f;

    public Sprite icon;

    #region ISkill implementation

    public string Name {
        get {
            return "LaunchNapalmCluster";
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
            // Rank n needs owner level 4n, and rank 5 is the cap.
            return this.level != 5 && stats.Level >= ((level + 1) * 4);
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
        // With 6 grenades and a gap of 2, the first target is 12 units right of the marker. Six
        // throws then land at 12, 10, 8, 6, 4 and 2 units right of it.
        this.targetStartingPosition = new Vector3(explosionPlace.transform.position.x + targetPositionDiff * GRENADES_COUNT, explosionPlace.transform.position.y);
	}

    public void Activate() {
        // Resetting on each activation makes a new volley start from the right end.
        targetPosition = targetStartingPosition;
        this.animationQueue.QueueTrigger(launchTrigger);
    }

    /// <summary>
    /// OnLaunchNapalmClusterUltiAnimationTrigger is called from animation trigger
    /// </summary>
    public void OnLaunchNapalmClusterUltiAnimationTrigger() {
        // Damage, sub-grenade and fire values are read per projectile, when the event fires.
        ClusterNapalmGrenadeProjectile.CreateObject(this.gameObject, new Vector3(transform.position.x, transform.position.y - 0.2f), targetPosition, initialDamage, additionalGrenades, fireDamage, duration);
        targetPosition = new Vector3(targetPosition.x - targetPositionDiff, targetPosition.y);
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
        // Each level adds 2 sub-grenades, 10 initial damage and 2 fire damage. With no skills
        // power, level 5 has 10 sub-grenades, 100 initial damage, 20 fire damage and cooldown 45.
        this.additionalGrenades += additionalGrenadesPerLevel;
        this.initialDamage += damagePerLevel;
        this.fireDamage += fireDamagePerLevel;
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
        this.cooldown -= this.cooldownReductionPerLevel;
        this.additionalGrenades += additionalGrenadesPerLevel;
        this.initialDamage += damagePerLevel;
        this.fireDamage += fireDamagePerLevel;
    }

    private void UseSkillsPowerStats() {
        int skillsPower = stats.SkillsPower;
        int damageMultiplier = 2; // 2 damage per skill power lvl 25 + 75 = 150
        float cooldownMultiplier = 0.75f; // 0.75% for each skill power lvl 25 + 75 = 56
        this.initialDamage += stats.AdditionalDamage;
        this.initialDamage += damageMultiplier * skillsPower;
        this.cooldown -= cooldownMultiplier * skillsPower;
        this.additionalGrenades += skillsPower / 4; // 6 additional grenades for 25 + 75
        // Fire damage also gains half the skills power, rounded down; for example, SkillsPower 10
        // adds 5.
        this.fireDamage += skillsPower / 2;
    }
}
