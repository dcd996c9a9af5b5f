/*
 * Reward that grants a random number of coins through CoinManager.IncreaseCount.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "CoinsReward", menuName = "Rewards/Coins")]
public class CoinsReward : Reward
{
    public int minAmount;
    public int maxAmount;
    public string rewardText;
    string _rewardText = string.Empty;

    public override string RewardText { get { return _rewardText.Length == 0 ? rewardText : _rewardText; } }
    public override int BanditNumber { get { return 0; } }

    public override void Activate()
    {
        // The roll is inclusive: minAmount 10 and maxAmount 20 can give 20, and the rolled number
        // replaces "{:value}" in the text.
        int amount = Random.Range(minAmount, maxAmount + 1);
        _rewardText = rewardText.Replace("{:value}", amount.ToString());
        CoinManager.IncreaseCount(amount);
    }
}
