/*
 * Swaps the character to a sword for a limited number of uses. Activate plays a sound, equips the
 * Sword through WeaponSlot, and writes this skill's ammo and damage into Stats. When OnIdleReset
 * runs and WeaponSlot reports no ammo left, the primary weapon is equipped again after a short
 * delay. Level-ups and Enhance raise ammo and damage and cut the cooldown, and the first level-up
 * adds skills power to both.
 */
using UnityEngine;

[RequireComponent(typeof(WeaponSlot))]
[RequireComponent(typeof(Sword))]
public class SwordAttackSkill : MonoBehaviour, ISkill {

    private int level = 0;
    private bool isEnhanced = false;

    // Required components
    private Stats stats;
    private WeaponSlot weaponSlot;
    private Sword sword;

    /// <summary>
    /// Starts at 0, so uses come only from level-ups, enhancement and skills power. At level 1 with
    /// no skills power, the sword gets 5 uses.
    /// </summary>
    private int ammo = 0;
    
    private float cooldown = 25.0f;

    private int damage = 50;

    public AudioClip takeSwordSound;

    private float cooldownReductionPerLevel = 2.0f;
    private int damagePerLevel = 5;
    private int ammoPerLevel = 5;

    public Sprite icon;

    private AudioSource audioSource;

    #region ISkill implementation

    public string Name {
        get {
            return "SwordAttack";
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
        weaponSlot = GetComponent<WeaponSlot>();
        sword = GetComponent<Sword>();
        audioSource = GetComponent<AudioSource>();
    }

    public void Activate() {
        audioSource.PlayOneShot(takeSwordSound);
        weaponSlot.EquipWeapon(sword);
        // These are written after EquipWeapon, so they are the last values this call puts on
        // Stats.
        stats._Ammo = ammo;
        stats.Damage = damage;
    }

    public void OnIdleReset() {
        // The primary weapon returns only once ammo is used up; with ammo left, the sword stays
        // equipped.
        if(weaponSlot.AmmoLeft() <= 0) {
            // The 0.05 second delay moves the weapon swap out of the current call.
            Invoke("FinishSwordAttack", 0.05f);
        }
    }

    void FinishSwordAttack() {
        weaponSlot.EquipPrimaryWeapon();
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
        this.damage += this.damagePerLevel;
        this.ammo += this.ammoPerLevel;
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
        this.damage += this.damagePerLevel;
        this.ammo += this.ammoPerLevel;
    }

    private void UseSkillsPowerStats() {
        int skillsPower = stats.SkillsPower;
        float cooldownMultiplier = 0.15f;
        this.damage += skillsPower / 2;
        // SkillsPower 10 adds 5 damage and 5 uses and takes 1.5 seconds off the cooldown.
        this.ammo += skillsPower / 2;
        this.cooldown -= cooldownMultiplier * skillsPower;
    }
}
