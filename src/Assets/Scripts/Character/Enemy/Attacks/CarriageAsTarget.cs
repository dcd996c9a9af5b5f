/*
 * Points this enemy's EnemyTarget at the carriage from ReferenceManager once, at Start.
 */
using UnityEngine;

[RequireComponent(typeof(EnemyTarget))]
public class CarriageAsTarget : MonoBehaviour
{
	private EnemyTarget enemyTarget;

	void Awake()
	{
		enemyTarget = GetComponent<EnemyTarget>();
	}

	void Start()
	{
		enemyTarget.target = ReferenceManager.carriage;
	}
}
