/*
 * Runs a two-stage, drag-aimed mortar. Hold sets the ready flag, queues the aiming animation and
 * shows the explosion-place marker and trajectory preview. Activate hides both, records the
 * marker's current position as the target and forces the shoot trigger. The animation event
 * onMortarAnimationTrigger then plays the shot sound and spawns a MortarShell from the stored
 * start position to that recorded target. Hold must come before Activate, because Activate reads
 * wherever the marker sits at that moment.
 */
using UnityEngine;
using System;

public class MortarSkill : MonoBehaviour, IEquatable<ISkill>, ISkill
{
    private float cooldown = 45f;

    private int level;
    private bool isEnhanced;

    private Stats stats;
    private BanditAnimationQueue animationQueue;

    private Vector3 shellStartingPosition;
    /// <summary>
    /// Captured in Activate and read later by the animation event. Because Vector3 is a value, the
    /// shell targets the marker's position at release, even if the marker moves afterward.
    /// </summary>
    private Vector3 launchPosition;

    public ThrowTrajectoryPresentation trajectoryPresentation;
    public SkillPositionDragHelper explosionPlace;

    private int mortarTrigger = Animator.StringToHash("Mortar");
    private int mortarShootTrigger = Animator.StringToHash("MortarShoot");
    private int mortarReadyBoolean = Animator.StringToHash("MortarReady");

    private int damage = 50;
    private float range = 7f;

    private int damagePerLevel = 20;
    private float cooldownReductionPerLevel = 5f;

    // ==== ISkill

    public string Name
    {
        get { return "Mortar"; }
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
        get { return true; }
    }
    
    public Sprite icon;

    public Sprite Icon
    {
        get { return icon; }
    }

    public int Slot
    {
        get { return 1; }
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
        audioSource = GetComponent<AudioSource>();
    }
    
    void Start()
    {
        // Computed once in Start, offset 0.3 right and 0.3 down from the owner. If the owner later
        // moves, shells and the preview still start from this stored point.
        shellStartingPosition = new Vector3(transform.position.x + 0.3f, transform.position.y - 0.3f);
    }

    public void Activate()
    {
        explosionPlace.Deactivate();
        trajectoryPresentation.Deactivate();
        launchPosition = explosionPlace.transform.position;

        // The shoot trigger is forced rather than queued, and the ready flag that Hold set is
        // cleared.
        animationQueue.ForceTrigger(mortarShootTrigger);
        animationQueue.SetBoolean(mortarReadyBoolean, false);
    }

    private AudioSource audioSource;

    public AudioClip shotSound;

    public void onMortarAnimationTrigger()
    {
        audioSource.PlayOneShot(shotSound);
        MortarShell.CreateShell(gameObject, shellStartingPosition, launchPosition, damage);
    }

    public void LevelUp()
    {
        if (!canLevelUp) return;

        if (level == 0) UseSkillsPowerStats();

        ++level;
        cooldown -= cooldownReductionPerLevel;
        damage += damagePerLevel;
    }

    public void Hold()
    {
        animationQueue.SetBoolean(mortarReadyBoolean, true);
        // A shoot trigger left over from an earlier use is reset before the aiming trigger is
        // queued.
        animationQueue.ResetTrigger(mortarShootTrigger);
        animationQueue.QueueTrigger(mortarTrigger);

        // The marker is activated with range, which no level-up or enhancement changes.
        explosionPlace.Activate(range);
        trajectoryPresentation.Activate(75, 15, shellStartingPosition, explosionPlace.gameObject);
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
        damage += damagePerLevel;
    }

    private void UseSkillsPowerStats()
    {
        var skillsPower = stats.SkillsPower;
        var damagePower = 2;
        var cooldownPower = 0.25f;

        damage += damagePower * skillsPower;
        // SkillsPower 8 adds 16 damage and removes 2 s of cooldown (0.25 × 8).
        cooldown -= cooldownPower * skillsPower;
    }
}
