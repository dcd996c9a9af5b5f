/*
 * Core of the multi-stage boss. It holds the stage number that the stage components poll, keeps a
 * self-repeating zombie spawn timer running, and gates death on the final stage. Awake sets fixed
 * stats and stashes the experience rewards, zeroing them until stage 3. NextStage advances at most
 * to stage 3, plays the stage animation, slows spawning to every 2 seconds, and restores the
 * rewards on reaching stage 3. Kill does nothing before stage 3.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class ZombieLord : MonoBehaviour, IKillable
{
	private Stats stats;
	private Animator anim;
	private int dieTrigger = Animator.StringToHash("Die");
	private int changeStageAnimationTrigger = Animator.StringToHash("ChangeStage");
	private ExperieceOnKill expOnKill;
	private int sharedExp;
	private int exp;

	/// <summary>
	/// Stays -1 until Start sets 0; the stage components compare it against 0 to 3.
	/// </summary>
	private int stage = -1;
	public int Stage {
		get { return stage; }
	}

	private SpawnManager spawnManager;

	private float zombieSpawnTime = 2.0f;
	private float zombieSpawnTimeStage0 = 0.6f;
	private float zombieSpawnTimeAfter = 2.0f;

	private float enrageRange = 15;

	void Awake()
	{
		stats = GetComponent<Stats>();
		stats.EnsureHealthMultiplier();
		anim = GetComponent<Animator>();

		expOnKill = GetComponent<ExperieceOnKill>();
		sharedExp = expOnKill.sharedExperiece;
		exp = expOnKill.giveExperiece;
		expOnKill.sharedExperiece = expOnKill.giveExperiece = 0;

		stats.Health = 20000;
		stats.Speed = 10f;
		stats.Damage = 1;
		stats.Range = 1f;
		stats.AttackRate = 0.5f;
		stats.Accuracy = 1f;
		stats.isTargetable = false;
		stats.Boss = true;
	}

	void Start()
	{
		spawnManager = ReferenceManager.spawnManager;

		stage = 0;
		EnemyManager.IncreaseCount();
		zombieSpawnTime = zombieSpawnTimeStage0;
		SpawnZombie();
	}

	void Update()
	{
		stats.isCasting = anim.GetCurrentAnimatorStateInfo(0).IsTag("Casting");
	}

	private void SpawnZombie() {
		// Cancelling first leaves a single pending repeat even when called from NextStage; each
		// run reschedules itself at the current interval.
		this.CancelInvoke("SpawnZombie");
		spawnManager.SpawnZombie();
		this.Invoke("SpawnZombie", zombieSpawnTime);
	}

	public void NextStage() {
		if (this.stage < 3) {
			this.stage += 1;
		}
		this.anim.SetTrigger(this.changeStageAnimationTrigger);
		this.zombieSpawnTime = this. zombieSpawnTimeAfter;
		this.CancelInvoke("SpawnZombie");
		this.SpawnZombie();

		if (this.stage == 3) {
			this.expOnKill.sharedExperiece = this.sharedExp;
			this.expOnKill.giveExperiece = this.exp;
		}
	}

	public void EnrageSurroundingZombie() {
		// A zero-distance circle cast works as an overlap test, returning colliders on the Enemy
		// layer within 15 units.
		RaycastHit2D[] hits = Physics2D.CircleCastAll(
			transform.position,
			enrageRange,
			Vector2.left,
			0, 1 << LayerMask.NameToLayer("Enemy")
		);

		foreach(RaycastHit2D hit in hits) {
			Stats hitStats = hit.transform.gameObject.GetComponent<Stats>();
			if (!hitStats.isDead && hitStats.Enragable) {
				ActivateAction.Enrage(hit.transform.gameObject);
			}
		}
	}

	public void Kill(GameObject killer) {
		if (this.stage != 3) { return; }

		this.anim.SetTrigger(this.dieTrigger);
		this.CancelInvoke("SpawnZombie");

		EnemyManager.DecreaseCount();
		Destroy(gameObject, UnityEngine.Random.Range(5.0f, 8.0f));
        CoinManager.IncreaseCount(1000);
	}
}
