/*
 * Copies each global additional stat bonus from ReferenceManager.statsGlobalAdditional into the
 * Stats component on the same object, once, when Start runs.
 */
using UnityEngine;

public class UseStatsGlobalAdditional : MonoBehaviour
{
    void Start()
    {
        // Assigns nine fields, including Ammo but not Speed; nothing in this script assigns them
        // again, so a later change to the global values does not reach this object through it.
        Stats targetStats = GetComponent<Stats>();
        targetStats.AdditionalDamage = ReferenceManager.statsGlobalAdditional.Damage;
        targetStats.AdditionalRange = ReferenceManager.statsGlobalAdditional.Range;
        targetStats.AdditionalAttackRate = ReferenceManager.statsGlobalAdditional.AttackRate;
        targetStats.AdditionalAccuracy = ReferenceManager.statsGlobalAdditional.Accuracy;
        targetStats.AdditionalAmmo = ReferenceManager.statsGlobalAdditional.Ammo;
        targetStats.AdditionalPierceChance = ReferenceManager.statsGlobalAdditional.PierceChance;
        targetStats.AdditionalProjectilesCount = ReferenceManager.statsGlobalAdditional.ProjectilesCount;
        targetStats.AdditionalProjectileGoThroughCount = ReferenceManager.statsGlobalAdditional.ProjectileGoThroughCount;
        targetStats.AdditionalHealth = ReferenceManager.statsGlobalAdditional.Health;
    }
}
