/*
 * Stage 1 of the lord. On entry it becomes fast and untargetable. Animation events then roar, make
 * it targetable, enrage nearby zombies and, 1.5 seconds later, trigger the summon animation whose
 * own event summons zombies. Hits during stage 1 add up, and at 10000 the lord becomes
 * untargetable and advances.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class ZombieLordStage1 : MonoBehaviour, IHitable
{
    int damageTakeUntilNextStage = 10000;

	private int summonZombiesAnimationTrigger = Animator.StringToHash("SummonZombies");
	public AudioClip roarSound;

	private int damageTaken = 0;
	private bool started;

	private ZombieLord zombieLord;
	private ZombieLordSummonZombies summonZombies;
	private Animator anim;
	private Stats stats;
	private AudioSourceSoundsManager soundsManager;

	void Awake()
	{
		zombieLord = GetComponent<ZombieLord>();
		summonZombies = GetComponent<ZombieLordSummonZombies>();
		anim = GetComponent<Animator>();
		stats = GetComponent<Stats>();
	}

	void Start()
	{
		this.soundsManager = ReferenceManager.bossSoundsManager;
	}


	void Update()
	{
		if (zombieLord.Stage == 1 && !this.started) {
			StartStage();
		}
	}

	private void StartStage() {
		started = true;

		stats.isTargetable = false;
		stats.Range = 0.65f;
		stats.Speed = 95f;
	}

	/// <summary>
	/// Runs from an animation event, and only from this point in the stage can the lord be
	/// targeted.
	/// </summary>
	private void onThrowZombieAnimationTrigger() {
		this.soundsManager.PlayOneShot(roarSound);
		stats.isTargetable = true;
		this.Invoke("StartCastingSummonZombies", 1.5f);
        zombieLord.EnrageSurroundingZombie();
	}

	private void StartCastingSummonZombies() {
		this.anim.SetTrigger(this.summonZombiesAnimationTrigger);
	}

	private void onSummonZombiesAnimationTrigger() {
		summonZombies.Summon();
	}

	public void Hit(int damage, GameObject attacker) {
		if (this.zombieLord.Stage != 1) { return; }

		this.damageTaken += damage;

		// After NextStage the stage is no longer 1, so later hits return early and the advance
		// happens once.
		if (damageTaken >= damageTakeUntilNextStage) {
			this.stats.isTargetable = false;
			this.zombieLord.NextStage();
		}
	}
}
