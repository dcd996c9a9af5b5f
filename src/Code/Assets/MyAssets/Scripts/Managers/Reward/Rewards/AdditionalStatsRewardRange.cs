/*
 * Reward that names its bandit, then adds range to that bandit's AdditionalRange.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Range", menuName = "Rewards/AdditionalStats/Range")]
public class AdditionalStatsRewardRange : AdditionalStatsReward
{
    public float range;

    public override void Activate()
    {
        ReplaceName();
        GetBanditStats().AdditionalRange += range;
    }
}
