/*
 * Final stage of the lord. On entry it clears death and stun, stays untargetable and sets stats by
 * difficulty. Animation events play roar and glass sounds. When the lamp is consumed, the lord
 * resets health to 20000, becomes targetable and targets the carriage. Each idle event costs the
 * lord health to summon a mixed wave plus two servants.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class ZombieLordStage3 : MonoBehaviour, IAttackable
{
	private int attackAnimationTrigger = Animator.StringToHash("Attack");

	private int _hpCostToSummonZombie = 750;
	private ZombieLord zombieLord;
	private ZombieLordSummonZombies summonZombies;
	private Animator anim;
	private Stats stats;
	private EnemyTarget enemyTarget;
	private bool started;
	private AudioSourceSoundsManager soundsManager;
	public AudioClip roarSound;
	public AudioClip glassBreakSound;

	void Awake()
	{
		zombieLord = GetComponent<ZombieLord>();
		summonZombies = GetComponent<ZombieLordSummonZombies>();
		anim = GetComponent<Animator>();
		stats = GetComponent<Stats>();
		enemyTarget = GetComponent<EnemyTarget>();
	}

    void Start()
    {
		this.soundsManager = ReferenceManager.bossSoundsManager;

        // The summon cost drops with difficulty: 750 by default, 500 on normal and 250 on hard.
        if (GameDifficultiesService.Current == "normal") {
            _hpCostToSummonZombie = 500;
        }

        if (GameDifficultiesService.Current == "hard") {
            _hpCostToSummonZombie = 250;
        }
    }

	void Update()
	{
		if (zombieLord.Stage == 3 && !this.started) {
			StartStage();
		}
	}

	private void StartStage() {
		this.started = true;

		stats.isDead = false;
		stats.isStunned = false;
		stats.isTargetable = false;
		stats.Range = 1.1f;
		stats.Speed = 95f;
		stats.Damage = 1;
		// Other difficulties keep damage 1 and one attack per 2 seconds; hard gives damage 3 and
		// about one attack per 1.43 seconds.
		stats.AttackRate = 0.5f;

        if (GameDifficultiesService.Current == "normal") {
            stats.Damage = 2;
			stats.AttackRate = 0.6f;
        }

        if (GameDifficultiesService.Current == "hard") {
            stats.Damage = 3;
			stats.AttackRate = 0.7f;
        }
	}

	private void onStage3ConsumingAnimationTrigger() {
		this.soundsManager.PlayOneShot(roarSound);
	}

	private void onStage3GlassBreakAnimationTrigger() {
		this.soundsManager.PlayOneShot(glassBreakSound);
	}

	private void onConsumeLampAnimationTrigger() {
		stats.Health = 20000;
		stats.isTargetable = true;
		enemyTarget.target = ReferenceManager.carriage;
	}

	private void onStage3IdleAnimationTrigger() {
		// Idling wears the lord down: on normal, 40 idle events use up the full 20000 health.
		stats._Health -= _hpCostToSummonZombie;

		summonZombies.Summon();
		summonZombies.SummonSimpleOnly();
	}

	public void Attack() {
		if (zombieLord.Stage == 3) {
			this.anim.SetTrigger(this.attackAnimationTrigger);
		}
	}
}
