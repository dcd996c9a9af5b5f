/*
 * Reward that names its bandit, then adds range to that bandit's BoostRange.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Range", menuName = "Rewards/TemporaryBoost/Range")]
public class TemporaryBoostRewardRange : TemporaryBoostReward
{
    public float range;

    public override void Activate()
    {
        ReplaceName();
        GetBanditStats().BoostRange += range;
    }
}
