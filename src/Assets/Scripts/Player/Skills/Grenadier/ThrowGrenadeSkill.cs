/*
 * Grenadier skill that throws a grenade at a dragged target. Hold shows the marker within range
 * and the arc. Activate stores the target, queues the launch animation and arms the skill. The
 * animation event then creates the grenade 0.3 below where the bandit stood at Start, and uses no
 * ammo. Levels and Enhance add cooldown cuts and damage and range gains, and the first level-up
 * adds the bandit's skills power and extra damage and range.
 */
using UnityEngine;

[RequireComponent(typeof(Grenade))]
[RequireComponent(typeof(Stats))]
public class ThrowGrenadeSkill : MonoBehaviour, ISkill {

    private int level = 0;
    private bool isEnhanced = false;

    // Required components
    private Stats stats;
    private BanditAnimationQueue animationQueue;
    private Grenade grenade;

    private float cooldown = 12.0f;

    private int damage = 50;
    private float range = 7.0f;

    private Vector3 grenadeStartingPosition;
    private Vector3 throwPosition;

    private bool activated = false;

    private int launchTrigger = Animator.StringToHash("Launch");

    public ThrowTrajectoryPresentation trajectoryPresentation;
    public SkillPositionDragHelper explosionPlace;

    private float cooldownReductionPerLevel = 2.0f;
    private int damagePerLevel = 5;
    private float rangePerLevel = 0.5f;

    public Sprite icon;

    #region ISkill implementation

    public string Name {
        get {
            return "ThrowGrenade";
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
            return 0;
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
            // Capped at level 5 and at the bandit's level, so the skill cannot rise above the
            // bandit.
            return this.level != 5 && stats.Level > level;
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
        // Stored once on Start; every grenade starts from this point.
        this.grenadeStartingPosition = new Vector3(transform.position.x, transform.position.y - 0.3f);
    }

    public void Activate() {
        explosionPlace.Deactivate();
        trajectoryPresentation.Deactivate();
        this.throwPosition = explosionPlace.transform.position;
        ThrowGrenade();
        activated = true;
    }

    void ThrowGrenade() {
        this.animationQueue.QueueTrigger(launchTrigger);

        explosionPlace.Deactivate();
    }

    /// <summary>
    /// OnLaunchAnimationTrigger is called from animation trigger
    /// </summary>
    public void OnLaunchAnimationTrigger() {
        // An event without a pending Activate is ignored; clearing the flag limits each activation
        // to one grenade.
        if (!activated) {
            return;
        }
        activated = false;

        GrenadeProjectile.CreateGrenade(this.gameObject, grenadeStartingPosition, throwPosition, damage, false);
    }

    public void LevelUp() {
        if (!canLevelUp) {
            return;
        }
        // Skills power and the bandit's extra damage and range are added only on the first
        // level-up.
        if(level == 0) {
            UseSkillsPowerStats();
        }
        ++this.level;
        // From 12, five level-ups cut the cooldown to 2, and Enhance brings it to 12 - 6 * 2 = 0.
        this.cooldown -= this.cooldownReductionPerLevel;
        this.damage += damagePerLevel;
        this.range += this.rangePerLevel;
    }

    public void Hold() {
        // Shows the target marker and arc only; the throw waits for Activate.
        explosionPlace.Activate(range);
        trajectoryPresentation.Activate(55.0f, 1.5f, grenadeStartingPosition, explosionPlace.gameObject);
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
        // A one-time extra level of gains that works regardless of the level cap.
        this.isEnhanced = true;
        this.cooldown -= this.cooldownReductionPerLevel;
        this.damage += damagePerLevel;
        this.range += this.rangePerLevel;
    }

    private void UseSkillsPowerStats() {
        int skillsPower = stats.SkillsPower;
        int damageMultiplier = 2; // 2 damage per skill power
        this.damage += stats.AdditionalDamage;
        this.range += stats.AdditionalRange;
        // With skills power 10 and no additional damage, the first level-up gives 50 + 20 + 5 = 75
        // damage.
        this.damage += damageMultiplier * skillsPower;
    }
}
