/*
 * Copies the global booster values from ReferenceManager.statsGlobalBooster into the Stats
 * component on the same object, once, when Start runs.
 */
using UnityEngine;

public class UseStatsGlobalBooster : MonoBehaviour
{
    void Start()
    {
        // Sets nine Boost fields, including Speed but not Ammo; each object takes whatever the
        // globals hold when its own Start runs.
        Stats targetStats = GetComponent<Stats>();
        targetStats.BoostDamage = ReferenceManager.statsGlobalBooster.Damage;
        targetStats.BoostRange = ReferenceManager.statsGlobalBooster.Range;
        targetStats.BoostAttackRate = ReferenceManager.statsGlobalBooster.AttackRate;
        targetStats.BoostAccuracy = ReferenceManager.statsGlobalBooster.Accuracy;
        targetStats.BoostPierceChance = ReferenceManager.statsGlobalBooster.PierceChance;
        targetStats.BoostProjectilesCount = ReferenceManager.statsGlobalBooster.ProjectilesCount;
        targetStats.BoostProjectileGoThroughCount = ReferenceManager.statsGlobalBooster.ProjectileGoThroughCount;
        targetStats.BoostHealth = ReferenceManager.statsGlobalBooster.Health;
        targetStats.BoostSpeed = ReferenceManager.statsGlobalBooster.Speed;
    }
}
