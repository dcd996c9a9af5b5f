/*
 * A lamp that the lord throws in stage 2. It starts dead, is flung up and to the left, freezes
 * when it touches Ground, and becomes active 10 seconds after Start, with extra health on harder
 * difficulties. Kill marks it dead and untargetable, and Consume, called by the lord, destroys it.
 */
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class ZombieLordLamp : MonoBehaviour, IKillable
{
	private ZombieLordSummonZombies summonZombies;
	private Stats stats;
	private Animator anim;
	private int activeAnimationBoolean = Animator.StringToHash("Active");
	private Rigidbody2D _rigidbody;
	private bool triggered;

	void Awake()
	{
		summonZombies = GetComponent<ZombieLordSummonZombies>();
		stats = GetComponent<Stats>();
		stats.EnsureHealthMultiplier();
		anim = GetComponent<Animator>();
		_rigidbody = this.gameObject.GetComponent<Rigidbody2D>();

		stats.Health = 1000;
		// Stays dead until Activate runs, ten seconds after Start.
		stats.isDead = true;
	}

	void Start()
	{
		EnemyManager.IncreaseCount();

		this.Invoke("Activate", 10);
		_rigidbody.AddForce(new Vector2(-2.5f, 2.0f), ForceMode2D.Impulse);

        if (GameDifficultiesService.Current == "normal") {
            stats._Health += 750;
        }

		if (GameDifficultiesService.Current == "hard") {
            stats._Health += 1500;
        }
	}

	void OnTriggerEnter2D(Collider2D col) {
		if (this.triggered) { return; }

		if (col.gameObject.tag == "Ground") {
			_rigidbody.isKinematic = true;
			_rigidbody.velocity = new Vector2(0, 0);
			this.triggered = true;
			this.gameObject.layer = 10;
		}
	}

	public void Activate() {
		this.stats.isDead = false;
		this.anim.SetBool(activeAnimationBoolean, true);
	}

	private void onSummonZombiesAnimationTrigger() {
		this.summonZombies.Summon();
		this.summonZombies.SummonSimpleOnly();
	}

	public void Consume() {
		// The count is decreased only while the lamp is targetable, since Kill already decreased
		// it and cleared that flag.
		if (stats.isTargetable) {
			EnemyManager.DecreaseCount();
		}
		Destroy(gameObject);
	}

	public void Kill(GameObject killer) {
		stats.isDead = true;
		stats.isTargetable = false;
		this.anim.SetBool(activeAnimationBoolean, false);
		EnemyManager.DecreaseCount();
	}
}
