/*
 * Reward that names its bandit, then adds damage to that bandit's AdditionalDamage.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Damage", menuName = "Rewards/AdditionalStats/Damage")]
public class AdditionalStatsRewardDamage : AdditionalStatsReward
{
    public int damage;

    public override void Activate()
    {
        ReplaceName();
        GetBanditStats().AdditionalDamage += damage;
    }
}
