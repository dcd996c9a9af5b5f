/*
 * Reward that puts its bandit's name into the text, then adds ammo to that bandit's
 * AdditionalAmmo.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Ammo", menuName = "Rewards/AdditionalStats/Ammo")]
public class AdditionalStatsRewardAmmo : AdditionalStatsReward
{
    public int ammo;

    public override void Activate()
    {
        ReplaceName();
        GetBanditStats().AdditionalAmmo += ammo;
    }
}
