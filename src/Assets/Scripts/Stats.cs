/*
 * Holds a character's stats as a base value plus two bonus layers, the Boost fields and the
 * Additional fields. Each property's getter returns the sum of the layers, while its setter writes
 * only the base. The health setters differ in that they scale by a difficulty multiplier.
 * EnsureHealthMultiplier has to run before Health, AdditionalHealth or BoostHealth are set for
 * that scaling to apply; values set earlier keep their unscaled amount. The flags further down are
 * plain public state, and the projectiles read isDead and isTargetable to decide whether to hit a
 * target.
 */
using UnityEngine;

public class Stats : MonoBehaviour
{
	// Boosts from boosters and items
	[HideInInspector]public int BoostDamage = 0;
	[HideInInspector]public float BoostRange = 0f;
	[HideInInspector]public float BoostAttackRate = 0f;
	[HideInInspector]public float BoostAccuracy = 0f;
	[HideInInspector]public float BoostPierceChance = 0f;
	[HideInInspector]public int BoostProjectilesCount = 0;
	[HideInInspector]public int BoostProjectileGoThroughCount = 0;
	/// <summary>
	/// Writing this field directly skips the multiplier that the BoostHealth property applies.
	/// </summary>
	[HideInInspector]public int _boostHealth = 0;
	[HideInInspector]public float BoostSpeed = 0f;
	
	// Additional stats from skills and equipment
    [HideInInspector]public int AdditionalDamage = 0;
    [HideInInspector]public float AdditionalRange = 0f;
	[HideInInspector]public float AdditionalAttackRate = 0f;
	[HideInInspector]public int AdditionalAmmo = 0;
	[HideInInspector]public float AdditionalAccuracy = 0f;
	[HideInInspector]public float AdditionalPierceChance = 0f;
	[HideInInspector]public int AdditionalProjectilesCount = 0;
	[HideInInspector]public int AdditionalProjectileGoThroughCount = 0;
	[HideInInspector]private int _additionalHealth = 0;
	[HideInInspector]public int Experience = 0;
	[HideInInspector]public int CurrentLevelExperience = 0;
	/// <summary>
	/// Starts at 1, so health stays unscaled until EnsureHealthMultiplier raises it.
	/// </summary>
	private float health_multiplier = 1.0f;
	
	// Declare previous data variables
	private int health = 100;
    [HideInInspector] public float speed = 100;
    private int damage = 1;
    private float range;
    private float attackRate = 1f;
    private int ammo;
    private float accuracy = 1f;
    private float pierceChance = 0;
    private int projectilesCount = 1;
    private int projectileGoThroughCount = 1;
    
    // Character parameters
    [HideInInspector] public int ExperienceForNextLevel = 1;
    public int Level = 1;
    public int SkillPoints = 1;
    public int SkillsPower = 0;

    [HideInInspector] public string ProjectileType = ProjectileTypes.Simple;
    [HideInInspector] public int AttackAnimation;
    [HideInInspector] public AudioClip AttackSound;

    public bool isDead = false;
    public bool isTargetable = true;
    public bool isStunned = false;
    public bool isCasting = false;
    public bool isReloading = false;
    public bool isWeaponReady = false;
    public bool Enragable = false;
    public bool Boss = false;

	public void EnsureHealthMultiplier() {
		// Only the "hard" setting changes the multiplier, and nothing in this class sets it back
		// to 1, so a later call under another difficulty leaves 1.5 in place.
		if (GameDifficultiesService.Current == "hard") {
			health_multiplier = 1.5f;
		}
	}

	// Make all boosters 0
	public void ResetBoosts()
	{
		BoostDamage = 0;
		BoostRange = 0f;
		BoostAttackRate = 0f;
		BoostAccuracy = 0f;
		BoostPierceChance = 0f;
		BoostProjectilesCount = 0;
		BoostProjectileGoThroughCount = 0;
		// Goes through the property, so the stored result is 0 whatever the multiplier is.
		BoostHealth = 0;
		BoostSpeed = 0f;
	}

    public int BoostHealth { get { return _boostHealth; } set { _boostHealth = (int)(value * health_multiplier); } }

	public int AdditionalHealth { get { return _additionalHealth; } set { _additionalHealth = (int)(value * health_multiplier); } }

    /// <summary>
    /// Example with a multiplier of 1.5: setting Health to 100 stores 150, AdditionalHealth to 20
    /// stores 30, and BoostHealth to 10 stores 15, so reading Health returns 195. The cast
    /// truncates, so setting 101 stores 151.
    /// </summary>
    public int Health { get { return health + _additionalHealth + _boostHealth; } set { health = (int)(value * health_multiplier); } }
    /// <summary>
    /// Reads and writes the base health alone, with no bonuses added and no multiplier applied.
    /// </summary>
    public int _Health { get { return health; } set { health = value; } }
    /// <summary>
    /// Speed has a boost layer but no additional layer.
    /// </summary>
    public float Speed { get { return this.speed + this.BoostSpeed; } set { this.speed = value; } }
    public int Damage { get { return this.damage + this.AdditionalDamage + this.BoostDamage; } set { this.damage = value; } }
    public float Range { get { return this.range + this.AdditionalRange + this.BoostRange; } set { this.range = value; } }
    public float AttackRate { get { return this.attackRate + AdditionalAttackRate + BoostAttackRate; } set { this.attackRate = value; } }
    /// <summary>
    /// Ammo has an additional layer but no boost layer; _Ammo below reads the base alone.
    /// </summary>
    public int Ammo { get { return this.ammo + this.AdditionalAmmo; } set { this.ammo = value; } }
    public int _Ammo { get { return this.ammo; } set { this.ammo = value; } }
    public float Accuracy { get { return this.accuracy + this.AdditionalAccuracy + this.BoostAccuracy; } set { this.accuracy = value; } }
    public float PierceChance { get { return this.pierceChance + this.AdditionalPierceChance + this.BoostPierceChance; } set { this.pierceChance = value; } }
    public int ProjectilesCount { get { return this.projectilesCount + this.AdditionalProjectilesCount + this.BoostProjectilesCount; } set { this.projectilesCount = value; } }
    public int ProjectileGoThroughCount { get { return this.projectileGoThroughCount + this.AdditionalProjectileGoThroughCount + this.BoostProjectileGoThroughCount; } set { this.projectileGoThroughCount = value; } }
}
