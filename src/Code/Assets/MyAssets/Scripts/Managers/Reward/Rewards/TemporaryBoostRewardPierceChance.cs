/*
 * Reward that names its bandit, then adds pierceChance to that bandit's BoostPierceChance stat.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PierceChance", menuName = "Rewards/TemporaryBoost/PierceChance")]
public class TemporaryBoostRewardPierceChance : TemporaryBoostReward
{
    public float pierceChance;

    public override void Activate()
    {
        ReplaceName();
        GetBanditStats().BoostPierceChance += pierceChance;
    }
}
