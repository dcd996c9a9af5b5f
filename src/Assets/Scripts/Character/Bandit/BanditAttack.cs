/*
 * Auto-fires at the first live, targetable enemy in range whenever the rate, ammo, death, reload,
 * weapon and casting checks all pass. The shot is routed through ActivateAction.Shoot and spends
 * one ammo.
 */
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class BanditAttack : MonoBehaviour {

	private Stats stats;
	private RaycastHit2D[] enemies;
	private float lastAttackTime;

	private bool canShoot {
		get { 
			// The interval is 1 / AttackRate seconds, so AttackRate 2 allows a shot only after
			// more than 0.5 s since the last one.
			return Time.time - lastAttackTime > 1f / stats.AttackRate &&
			stats.Ammo > 0 &&
			!stats.isDead && 
			!stats.isReloading &&
			stats.isWeaponReady &&
			!stats.isCasting;
		}
	}

	private void Awake () {
		stats = GetComponent<Stats>();
	}

	void Update () {
		if (canShoot) {
			GameObject nextTarget = GetNextTarget(stats.Range);
			if (nextTarget != null) {
				ActivateAction.Shoot(gameObject, nextTarget.transform.position);
				// Timer and ammo change only when a target was found, so a rate-ready bandit with
				// no enemy keeps checking every frame.
				lastAttackTime = Time.time;
				stats._Ammo--;
			}
		}
	}

	public GameObject GetNextTarget(float range) {
		// A zero-distance circle cast acts as an overlap test with radius range, limited to the
		// Enemy layer.
		enemies = Physics2D.CircleCastAll(transform.position, range, Vector2.left, 0, 1 << LayerMask.NameToLayer("Enemy"));

		foreach(RaycastHit2D enemy in enemies) {
			Stats enemyStats = enemy.transform.gameObject.GetComponent<Stats>();
			if (!enemyStats.isDead && enemyStats.isTargetable) {
				return enemy.transform.gameObject;
			}
		}
		return null;
	}
}
