/*
 * Throws a row of grenades. Start computes the rightmost target from the explosionPlace marker.
 * Activate resets the target to that point and queues the box animation. Each animation call to
 * OnBoxOfGrenadesAnimationTrigger throws one grenade and moves the next target one unit left. The
 * number of throws is set by how often the animation fires the event; GRENADES_COUNT only sets
 * where the row starts. RequireWeapon ties the skill to the Grenade component's name, and leveling
 * adds damage and cuts the cooldown.
 */
using UnityEngine;

[RequireComponent(typeof(Stats))]
[RequireComponent(typeof(Grenade))]
public class BoxOfGrenadesSkill : MonoBehaviour, ISkill {

    private int level = 0;
    private bool isEnhanced = false;

    // Required components
    private Stats stats;
    private BanditAnimationQueue animationQueue;

    private Grenade grenade;

    private float cooldown = 70.0f;

    private int boxTrigger = Animator.StringToHash("BoxSkill");

    private int grenadeDamage = 75;

    private Vector3 targetStartingPosition;
    private Vector3 targetPosition;
    private int GRENADES_COUNT = 7;

    public SkillPositionDragHelper explosionPlace;

    private float cooldownReductionPerLevel = 5.0f;
    private int damagePerLevel = 25;

    /// <summary>
    /// Horizontal gap between one grenade's target and the next.
    /// </summary>
    private float targetPositionDiff = 1.0f;

    public Sprite icon;

    #region ISkill implementation

    public string Name {
        get {
            return "BoxOfGrenades";
        }
    }

    public string RequireWeapon {
        get {
            return grenade.Name;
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
            // Rank n needs owner level 4n, so rank 1 needs 4 and rank 5 needs 20.
            return this.level != 5 && stats.Level >= ((level + 1) * 4);
        }
    }

    #endregion

    void Awake() {
        stats = GetComponent<Stats>();
        animationQueue = GetComponent<BanditAnimationQueue>();
        grenade = GetComponent<Grenade>();
    }

	// Use this for initialization
	void Start () {
        // The marker position is read once, at Start. With 7 grenades and a gap of 1, the first
        // target is 6 units right of the marker, so the seventh throw lands exactly on it.
        this.targetStartingPosition = new Vector3(explosionPlace.transform.position.x + targetPositionDiff * (GRENADES_COUNT - 1), explosionPlace.transform.position.y);
	}

    public void Activate() {
        // Resetting here makes every activation start from the rightmost target, whatever the
        // previous run left behind.
        targetPosition = targetStartingPosition;
        this.animationQueue.QueueTrigger(boxTrigger);
    }

    /// <summary>
    /// OnBoxOfGrenadesAnimationTrigger is called from animation trigger
    /// </summary>
    public void OnBoxOfGrenadesAnimationTrigger() {
        // Each grenade leaves 0.3 units below the thrower. Damage is read per throw.
        GrenadeProjectile.CreateGrenade(this.gameObject, new Vector3(transform.position.x, transform.position.y - 0.3f), targetPosition, grenadeDamage, false);
        // Stepping left after each throw walks the targets from right to left along the row.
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
        this.grenadeDamage += damagePerLevel;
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
        this.grenadeDamage += damagePerLevel;
    }

    private void UseSkillsPowerStats() {
        int skillsPower = stats.SkillsPower;
        int damageMultiplier = 3; // 3 damage per skill power level 25 + level 100 => 175
        float cooldownMultiplier = 0.5f; // 0.5% for each skill power level 25 + level 50 => 37,5
        // AdditionalDamage is added once and unscaled. For example, AdditionalDamage 10 with
        // SkillsPower 20 makes damage 75 + 10 + 60 = 145, then 170 after level 1's +25.
        this.grenadeDamage += stats.AdditionalDamage;
        this.grenadeDamage += damageMultiplier * skillsPower;
        this.cooldown -= cooldownMultiplier * skillsPower;
    }
}
