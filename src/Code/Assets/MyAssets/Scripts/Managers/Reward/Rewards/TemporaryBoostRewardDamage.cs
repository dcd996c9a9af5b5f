/*
 * Reward that names its bandit, then adds damage to that bandit's BoostDamage.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Damage", menuName = "Rewards/TemporaryBoost/Damage")]
public class TemporaryBoostRewardDamage : TemporaryBoostReward
{
    public int damage;

    public override void Activate()
    {
        ReplaceName();
        GetBanditStats().BoostDamage += damage;
    }
}
