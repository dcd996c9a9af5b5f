/*
 * Deals melee damage to a reached target at most once per 1/AttackRate seconds, unless the
 * attacker is dead, stunned or casting, and fires the attack action each time.
 */
using UnityEngine;

[RequireComponent(typeof(EnemyTarget))]
public class EnemyAttack : MonoBehaviour
{
	private Stats stats;
	private EnemyTarget enemyTarget;
	private float lastAttackTime = 0;
	private bool canAttack { get {
		// With AttackRate 0.5 the gap must exceed 2 seconds.
		return Time.time - lastAttackTime > 1 / stats.AttackRate && !stats.isDead && !stats.isStunned && !stats.isCasting;
	}}

	void Awake()
	{
		stats = GetComponent<Stats>();
		enemyTarget = GetComponent<EnemyTarget>();
	}

	void Update()
	{
		if (enemyTarget.exists && enemyTarget.isReached && canAttack) {
			ActivateAction.Hit(enemyTarget.target, stats.Damage, gameObject);
			ActivateAction.Attack(transform.gameObject);
			lastAttackTime = Time.time;
		}
	}
}
