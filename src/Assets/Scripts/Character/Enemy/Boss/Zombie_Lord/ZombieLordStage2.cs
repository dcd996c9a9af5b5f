/*
 * Stage 2 of the lord. On entry it sets fast melee stats, then animation events throw a lamp,
 * roar, enrage nearby zombies and send the lord at the carriage. Every 2500 damage stuns it for
 * 1.5 seconds and raises its attack rate by 0.1. A Kill during this stage does not end the fight:
 * the lord stays alive and untargetable and walks to the lamp. On reaching the lamp, it consumes
 * it and moves to stage 3.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(ZombieLord))]
public class ZombieLordStage2 : MonoBehaviour, IAttackable, IHitable, IKillable
{
	public GameObject zombieLordLampPrefab;
	public GameObject stunEffectObject;
	public AudioClip startStageSound;
	public AudioClip roarSound;
	public AudioClip shortRoarSound;

	private int attackAnimationTrigger = Animator.StringToHash("Attack");
	private int stunnedAnimationBoolean = Animator.StringToHash("Stunned");

	private int damageTakeUntilStun = 2500;
	private int damageTaken = 0;
	private float stunDuration = 1.5f;
	private float attackSpeedInc = 0.1f;

	private ZombieLord zombieLord;
	private Animator anim;
	private Stats stats;
	private EnemyTarget enemyTarget;
	private bool started = false;
	private bool roarPlayed = false;
	private GameObject zombieLordLamp;
	private bool goingForState3 = false;
	private AudioSourceSoundsManager soundsManager;

	void Awake()
	{
		zombieLord = GetComponent<ZombieLord>();
		anim = GetComponent<Animator>();
		stats = GetComponent<Stats>();
		enemyTarget = GetComponent<EnemyTarget>();
		this.stunEffectObject.SetActive(false);
	}

	void Start()
	{
		Renderer mainSprite = this.gameObject.GetComponent<Renderer>();
		Renderer stunSprite = this.stunEffectObject.GetComponent<Renderer>();
		stunSprite.sortingLayerName = mainSprite.sortingLayerName;
		this.soundsManager = ReferenceManager.bossSoundsManager;
	}

	void Update()
	{
		if (zombieLord.Stage == 2) {
			if (!this.started) {
				StartStage();
				return;
			} else {
				// The stun flag is mirrored into the animator only after setup, because the setup
				// frame returns early.
				this.anim.SetBool(this.stunnedAnimationBoolean, stats.isStunned);
			}
		}

		// Runs every frame in any stage, so the stun effect shows whenever the lord is stunned and
		// alive.
		stunEffectObject.SetActive(stats.isStunned && !stats.isDead);

		if (goingForState3) {
			// Kept alive on every frame of the walk to the lamp, not only once in Kill.
			stats.isDead = false;

			if (enemyTarget.isReached) {
				goingForState3 = false;
				enemyTarget.Remove();
				zombieLordLamp.GetComponent<ZombieLordLamp>().Consume();
				zombieLord.NextStage();
			}
		}
	}

	private void StartStage() {
		started = true;

		stats.isTargetable = false;
		stats.Range = 0.95f;
		stats.Speed = 95f;
		stats.Damage = 1;
		stats.AttackRate = 0.5f;

        if (GameDifficultiesService.Current == "normal") {
            stats.Damage = 2;
        }

		if (GameDifficultiesService.Current == "hard") {
            stats.Damage = 2;
        }
	}

	private void onThrowLampAnimationTrigger() {
		this.soundsManager.PlayOneShot(startStageSound);
		zombieLordLamp = GameObject.Instantiate(zombieLordLampPrefab, gameObject.transform.position, Quaternion.identity);
	}

	private void onRoarAnimationTrigger() {
		if (!roarPlayed) {
			roarPlayed = true;
			this.soundsManager.PlayOneShot(roarSound);
		}

        zombieLord.EnrageSurroundingZombie();
	}

	private void onThrowLampAnimationTriggerEnd() {
		stats.isTargetable = true;
        zombieLord.EnrageSurroundingZombie();

		enemyTarget.target = ReferenceManager.carriage;
	}

	public void Kill(GameObject killer) {
		if (zombieLord.Stage == 2) {
			enemyTarget.target = zombieLordLamp;
			stats.isTargetable = false;
			stats.isDead = false;
			this.goingForState3 = true;
		}
	}

	public void Attack() {
		if (zombieLord.Stage == 2) {
			this.anim.SetTrigger(this.attackAnimationTrigger);
		}
	}

	public void Hit(int damage, GameObject attacker) {
		if (this.zombieLord.Stage != 2) { return; }

		damageTaken += damage;
		// For example, hits of 1000, 1000 and 600 reach 2600, stun the lord and reset the count to
		// 0, so the extra 100 is dropped.
		if (damageTaken >= damageTakeUntilStun) {
			// Cancelling first means a stun during a stun restarts the full 1.5 seconds.
			this.CancelInvoke("RemoveStun");
			stats.isStunned = true;
			this.Invoke("RemoveStun", this.stunDuration);
			this.damageTaken = 0;
            // From a base of 0.5, two stuns give 0.7, about one attack every 1.43 seconds.
            stats.AttackRate += attackSpeedInc;
		}
	}

	private void RemoveStun() {
		this.soundsManager.PlayOneShot(shortRoarSound);
		this.stats.isStunned = false;
	}
}
