/*
 * Base for rewards that add to one bandit's additional stats; the bandit is resolved from
 * BanditNumber and its name fills "{:name}" in the text.
 */
using UnityEngine;

public abstract class AdditionalStatsReward : Reward
{
    public string rewardText;
    public int banditNumber = 1;
    string _rewardText = string.Empty;

    /// <summary>
    /// Shows the raw template until ReplaceName has filled in a bandit name.
    /// </summary>
    public override string RewardText { get { return _rewardText.Length == 0 ? rewardText : _rewardText; } }
    public override int BanditNumber { get { return banditNumber; } }

    Bandit GetBandit()
    {
        // Numbers 1–3 pick bandit1–bandit3; any other value, such as 0 or 5, goes to bandit4.
        switch (BanditNumber) {
            case 1:
                return ReferenceManager.bandit1.GetComponent<Bandit>();
            case 2:
                return ReferenceManager.bandit2.GetComponent<Bandit>();
            case 3:
                return ReferenceManager.bandit3.GetComponent<Bandit>();
            default:
                return ReferenceManager.bandit4.GetComponent<Bandit>();
        }
    }

    public Stats GetBanditStats()
    {
        return GetBandit().GetComponent<Stats>();
    }

    public void ReplaceName()
    {
        _rewardText = rewardText.Replace("{:name}", GetBandit().Name);
    }
}
