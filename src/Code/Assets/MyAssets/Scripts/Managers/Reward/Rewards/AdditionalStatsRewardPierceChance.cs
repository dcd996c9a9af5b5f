/*
 * Reward that names its bandit, then adds pierceChance to that bandit's AdditionalPierceChance
 * stat.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PierceChance", menuName = "Rewards/AdditionalStats/PierceChance")]
public class AdditionalStatsRewardPierceChance : AdditionalStatsReward
{
    public float pierceChance;

    public override void Activate()
    {
        ReplaceName();
        GetBanditStats().AdditionalPierceChance += pierceChance;
    }
}
