/*
 * Reward that names its bandit in the text, then adds projectileGoThroughCount to that bandit's
 * BoostProjectileGoThroughCount stat.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ProjectileGoThroughCount", menuName = "Rewards/TemporaryBoost/ProjectileGoThroughCount")]
public class TemporaryBoostRewardProjectileGoThroughCount : TemporaryBoostReward
{
    public int projectileGoThroughCount;

    public override void Activate()
    {
        ReplaceName();
        GetBanditStats().BoostProjectileGoThroughCount += projectileGoThroughCount;
    }
}
