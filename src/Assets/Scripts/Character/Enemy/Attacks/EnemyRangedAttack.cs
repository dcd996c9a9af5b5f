/*
 * Shoots at the reached target's current position at most once per 1/AttackRate seconds unless
 * dead or stunned; DelayAttack restarts that cooldown from now.
 */
using UnityEngine;

[RequireComponent(typeof(EnemyTarget))]
public class EnemyRangedAttack : MonoBehaviour
{
	private Stats stats;
	private EnemyTarget enemyTarget;
	private float lastAttackTime = 0;
	private bool canAttack { get {
		return Time.time - lastAttackTime > 1 / stats.AttackRate && !stats.isDead && !stats.isStunned;
	}}

	void Awake()
	{
		stats = GetComponent<Stats>();
		enemyTarget = GetComponent<EnemyTarget>();
		stats.ProjectilesCount = 0;
	}

	void Update()
	{
		if (enemyTarget.exists && enemyTarget.isReached && canAttack) {
			ActivateAction.Shoot(gameObject, enemyTarget.target.transform.position);
			lastAttackTime = Time.time;
		}
	}

	/// <summary>
	/// Pushes the next shot a full cooldown away, for example 2 seconds at AttackRate 0.5.
	/// </summary>
	public void DelayAttack() {
		lastAttackTime = Time.time;
	}
}
