/*
 * Runs a timed area-damage skill. Activate queues the flamethrower animation on the animation
 * queue and shows the fire object. After skillTime seconds an Invoke hides the fire again and
 * resets the queue. Damage lands only when the animation calls onFlamethrowerAnimationTrigger,
 * which hits every dead-or-alive-checked, targetable object on the Enemy layer within flameRange.
 * LevelUp and Enhance raise damage and duration and lower the cooldown by fixed steps, and the
 * first LevelUp also folds in the owner's skills power.
 */
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class FlamethrowerSkill : MonoBehaviour, ISkill {

    private int level = 0;
    private bool isEnhanced = false;

    // Required components
    private Stats stats;
    private BanditAnimationQueue animationQueue;

    private float cooldown = 40.0f;

    /// <summary>
    /// Hashed once at construction, so each activation passes an int to the queue instead of
    /// hashing the name again.
    /// </summary>
    private int flamethrowerTrigger = Animator.StringToHash("Flamethrower");

    private float skillTime = 4.5f;
    private int flameDamage = 6;
    private float flameRange = 4.5f;

    public GameObject flamethrowerFireObject;

    private float cooldownReductionPerLevel = 4.0f;
    private int damagePerLevel = 10;
    private float timePerLevel = 0.5f;

    public Sprite icon;

    #region ISkill implementation

    public string Name {
        get {
            return "Flamethrower";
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
            // The skill caps at level 5 and must stay below the owner's level. For example, owner
            // level 3 allows skill levels 1 to 3.
            return this.level != 5 && stats.Level > level;
        }
    }

    #endregion

    void Awake() {
        stats = GetComponent<Stats>();
        animationQueue = GetComponent<BanditAnimationQueue>();

        // Hidden at start, so the flames are visible only between Activate and
        // DeactivateFlamethrower.
        flamethrowerFireObject.SetActive(false);
    }

    public void Activate() {
        // Cancelling the pending deactivation first means a repeat activation gets the full
        // skillTime window instead of being cut short by the earlier timer.
        CancelInvoke("DeactivateFlamethrower");

        animationQueue.QueueTrigger(flamethrowerTrigger);

        flamethrowerFireObject.SetActive(true);
        Invoke("DeactivateFlamethrower", skillTime);
    }

    void DeactivateFlamethrower() {
        flamethrowerFireObject.SetActive(false);
        animationQueue.ForceReset();
    }

    /// <summary>
    /// OnFlamethrowerAnimationTrigger is called from animation trigger
    /// </summary>
    public void onFlamethrowerAnimationTrigger() {
        // A cast of zero distance acts as a circle overlap, so the direction does not matter. The
        // bit shift turns the Enemy layer index into a layer mask.
        RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, flameRange, Vector2.left, 0.0f, 1 << LayerMask.NameToLayer ("Enemy"));
        foreach (var hit in hits) {
            Stats targetStats = hit.transform.gameObject.GetComponent<Stats>();
            // Dead or untargetable enemies in range are skipped. Each hit object is expected to
            // carry a Stats component.
            if(!targetStats.isDead && targetStats.isTargetable) {
                ActivateAction.Hit(hit.transform.gameObject, flameDamage, this.gameObject);
            }
        }
    }

    public void LevelUp() {
        if (!canLevelUp) {
            return;
        }
        if(level == 0) {
            // Skills power is applied once, on the first level-up only. With SkillsPower 20,
            // damage gains 10 (integer division) and the cooldown drops by 4 seconds.
            UseSkillsPowerStats();
        }
        ++this.level;
        this.cooldown -= this.cooldownReductionPerLevel;
        this.flameDamage += this.damagePerLevel;
        // Example with no skills power: level 1 gives cooldown 36, damage 16 and a 5 second burn.
        this.skillTime += this.timePerLevel;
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
        // Enhancement grants one level's worth of bonuses, only once, without changing the level.
        this.isEnhanced = true;
        this.cooldown -= this.cooldownReductionPerLevel;
        this.flameDamage += this.damagePerLevel;
        this.skillTime += timePerLevel;
    }

    private void UseSkillsPowerStats() {
        int skillsPower = stats.SkillsPower;
        float cooldownMultiplier = 0.2f;
        this.flameDamage += skillsPower / 2;
        this.cooldown -= cooldownMultiplier * skillsPower;
    }
}
