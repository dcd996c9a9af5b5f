/*
 * Reward that names its bandit in the text, then adds projectilesCount to that bandit's
 * BoostProjectilesCount.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ProjectilesCount", menuName = "Rewards/TemporaryBoost/ProjectilesCount")]
public class TemporaryBoostRewardProjectilesCount : TemporaryBoostReward
{
    public int projectilesCount;

    public override void Activate()
    {
        ReplaceName();
        GetBanditStats().BoostProjectilesCount += projectilesCount;
    }
}
