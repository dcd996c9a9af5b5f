/*
 * Handles the opening stage: at stage 0 it makes the lord untargetable, fast and short-ranged, and
 * sends it to the stage 1 position. Once that position is reached, it drops the target and
 * advances the stage 1.5 seconds later.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class ZombieLordStage0 : MonoBehaviour
{
	private ZombieLord zombieLord;
	private Stats stats;
	private EnemyTarget enemyTarget;
	/// <summary>
	/// Set on the first stage 0 frame so the stage setup runs once.
	/// </summary>
	private bool started = false;

	private GameObject stage1PositionObject;

	void Awake()
	{
		zombieLord = GetComponent<ZombieLord>();
		stats = GetComponent<Stats>();
		enemyTarget = GetComponent<EnemyTarget>();
	}

	void Start()
	{
		stage1PositionObject = ReferenceManager.zombieLordStage1PositionObject;
	}


	void Update()
	{
		if (zombieLord.Stage == 0) {
			if (!this.started) {
				StartStage();
			} else {
				if (enemyTarget.exists && enemyTarget.isReached) {
					enemyTarget.Remove();
					this.Invoke("NextStage", 1.5f);
				}
			}
		}
	}

	private void StartStage() {
		this.started = true;

		stats.isTargetable = false;
		stats.Range = 0.1f;
		stats.Speed = 30f;

		enemyTarget.target = stage1PositionObject;
	}

	private void NextStage() {
		zombieLord.NextStage();
	}
}
