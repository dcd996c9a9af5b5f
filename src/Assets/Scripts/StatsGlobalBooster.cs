/*
 * Holds a flat set of booster stat bonuses, including Speed but not Ammo, all starting at zero;
 * ResetBooster returns every one to zero.
 */
using UnityEngine;

public class StatsGlobalBooster : MonoBehaviour
{
	[HideInInspector]public int Damage = 0;
	[HideInInspector]public float Range = 0f;
	[HideInInspector]public float AttackRate = 0f;
	[HideInInspector]public float Accuracy = 0f;
	[HideInInspector]public float PierceChance = 0f;
	[HideInInspector]public int ProjectilesCount = 0;
	[HideInInspector]public int ProjectileGoThroughCount = 0;
	[HideInInspector]public int Health = 0;
	[HideInInspector]public float Speed = 0f;
	
	// Make boosting stats 0
	public void ResetBooster()
	{
		Damage = 0;
		Range = 0f;
		AttackRate = 0f;
		Accuracy = 0f;
		PierceChance = 0f;
		ProjectilesCount = 0;
		ProjectileGoThroughCount = 0;
		// Health is a plain field here, with no multiplier applied as in Stats.
		Health = 0;
		Speed = 0f;
	}
}
