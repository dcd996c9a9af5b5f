/*
 * Reward that names its bandit in the text, then adds projectileGoThroughCount to that bandit's
 * AdditionalProjectileGoThroughCount stat.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ProjectileGoThrough", menuName = "Rewards/AdditionalStats/ProjectileGoThroughCount")]
public class AdditionalStatsRewardProjectileGoThrough : AdditionalStatsReward
{
    public int projectileGoThroughCount;

    public override void Activate()
    {
        ReplaceName();
        GetBanditStats().AdditionalProjectileGoThroughCount += projectileGoThroughCount;
    }
}
