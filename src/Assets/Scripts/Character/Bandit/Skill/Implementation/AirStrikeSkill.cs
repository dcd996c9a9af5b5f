/*
 * Slot-3 skill that needs no weapon. Activate queues the AirStrike animation trigger, and
 * OnAirStrikeAnimationTrigger plays the helicopter clip and fires one projectile per hit point
 * from AirStrikeHitArea, one every 0.025 s. Up to five levels, each gated by the bandit's level,
 * plus a one-time enhancement shorten the cooldown and raise damage and shot count. The first
 * level also folds in the bandit's skills power.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class AirStrikeSkill : MonoBehaviour, ISkill  {
    private int level;
    private bool isEnhanced;
    private Stats stats;
    private BanditAnimationQueue animationQueue;
    private float cooldown = 120f;
    private int airStrikeAnimationTrigger = Animator.StringToHash("AirStrike");
    private int airStrikeShotsPerLevel;

    private int airStrikeProjectileDamage = 35;

    // how many airstrikes you'll see
    private int airStrikeShots = 33;

    private int airStrikeShotsToPoint = 1;

    public AirStrikeHitArea airStrikeHitArea;
    public Sprite icon;
    private float cooldownReductionPerLevel = 15;
    private int damagePerLevel = 20;
    private AudioSource audioSource;
    public AudioClip heliSound;

    public string Name {
        get { return "AirStrike"; }
    }
    
    public string RequireWeapon {
        get { return string.Empty; }
    }
    
    public bool IsRequireAmmo {
        get { return false; }
    }
    
    public float Cooldown {
        get { return cooldown; }
    }
    
    public bool SupportDrag {
        get { return false; }
    }
    
    public Sprite Icon {
        get { return icon; }
    }
    
    public int Slot {
        get { return 3; }
    }
    
    public int Level {
        get { return level; }
    }
    
    public bool CanLevelUp {
        get {
            return canLevelUp;
        }
    }
    
    public bool IsEnhanced {
        get { return isEnhanced; }
    }
    bool canLevelUp {
        get {
            // Skill level n+1 needs bandit level 4(n+1): 4 for the first, then 8, 12, 16 and 20,
            // with no levels past 5.
            return level != 5 && stats.Level >= (level + 1) * 4;
        }
    }

    void Awake(){
        stats = GetComponent<Stats>();
        animationQueue = GetComponent<BanditAnimationQueue>();
        audioSource = GetComponent<AudioSource>();
    }
    
    public void Activate() {
        animationQueue.QueueTrigger(airStrikeAnimationTrigger);
    }

    public void OnAirStrikeAnimationTrigger() {
        audioSource.PlayOneShot(heliSound);
        StartCoroutine(FireAirStrikeShots(0.025f));   
    }
    
    IEnumerator FireAirStrikeShots(float fireRate)
    {
        Vector3[] points = airStrikeHitArea.GetHitPoints(airStrikeShots);
        int pointNr = 0;

        int maxPoints = points.Length;
        
        // With 33 points and one shot per batch, 33 projectiles go out with a 0.025 s wait between
        // batches, about 0.8 s in all. An empty point array fires nothing.
        while (pointNr < maxPoints) {
            for (var i = 0; i < airStrikeShotsToPoint; i++) {

                AirStrikeProjectile.CreateAirStrikeProjectile(gameObject, airStrikeHitArea.ConvertHitPointToSpawnPoint(points[pointNr]), points[pointNr], airStrikeProjectileDamage);

                pointNr++;
                
                // Return if all points were used
                if (pointNr == maxPoints) {
                    // Stops right after the last point, so no wait follows the final shot and the
                    // index never passes the array.
                    yield break;   
                }

            }
            
            yield return new WaitForSeconds(fireRate);
        }
    }
    
    public void LevelUp()
    {
        if (!canLevelUp) {
            return;
        }
        // Skills power is added once, on the first level, before the per-level gains. With
        // SkillsPower 4, damage goes 35 to 39 to 59, cooldown 120 to 118 to 103, and shots 33 to
        // 37 before the per-level shot increase.
        if (level == 0) {
            UseSkillsPowerStats();
        }
        level++;
        cooldown -= cooldownReductionPerLevel;
        airStrikeProjectileDamage += damagePerLevel;
        airStrikeShots += airStrikeShotsPerLevel;
    }

    public void Hold() { }

    /// <summary>
    /// Skills compare equal by Name alone.
    /// </summary>
    public bool Equals(ISkill other)
    {
        if (other == null) {
            return false;
        }
        return Name.Equals(other.Name);
    }
    
    /// <summary>
    /// Gives the same gains as one level without raising the level, and only once; later calls
    /// return at once.
    /// </summary>
    public void Enhance()
    {
        if (isEnhanced) {
            return;
        }
        isEnhanced = true;
        cooldown -= cooldownReductionPerLevel;
        airStrikeProjectileDamage += damagePerLevel;
        airStrikeShots += airStrikeShotsPerLevel;
    }

    private void UseSkillsPowerStats() {
        var skillsPower = stats.SkillsPower;
        var skillsPowerDamageFactor = 1;
        var skillsPowerCooldownFactor = 0.5f;
        
        airStrikeProjectileDamage += skillsPowerDamageFactor * skillsPower;
        cooldown -= skillsPowerCooldownFactor * skillsPower;
        airStrikeShots += skillsPower;
    }

}
