/*
 * Holds a flat set of additional stat bonuses, including Ammo but not Speed, all starting at zero;
 * ResetAdditionalStats returns every one to zero.
 */
using UnityEngine;

public class StatsGlobalAdditional : MonoBehaviour
{
	[HideInInspector]public int Damage = 0;
	[HideInInspector]public float Range = 0f;
	[HideInInspector]public float AttackRate = 0f;
	[HideInInspector]public float Accuracy = 0f;
	[HideInInspector]public int Ammo = 0;
	[HideInInspector]public float PierceChance = 0f;
	[HideInInspector]public int ProjectilesCount = 0;
	[HideInInspector]public int ProjectileGoThroughCount = 0;
	[HideInInspector]public int Health = 0;

	// Make additional stats 0
	public void ResetAdditionalStats()
	{
		Damage = 0;
		Range = 0f;
		AttackRate = 0f;
		Accuracy = 0f;
		Ammo = 0;
		PierceChance = 0f;
		ProjectilesCount = 0;
		ProjectileGoThroughCount = 0;
		// Health is a plain field here, with none of the multiplier scaling that Stats applies.
		Health = 0;
	}
}
