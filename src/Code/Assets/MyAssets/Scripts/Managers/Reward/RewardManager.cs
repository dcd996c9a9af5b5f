/*
 * Draws a random reward and activates it. Shuffle rolls 1–100, and GetRewardByNumber maps 1–50 to
 * coins, 51–75 to additional stats, 76–85 to an enhanced skill and 86–100 to a temporary boost. An
 * empty pool falls back to coins. Stats and skill rewards are removed once drawn, boost rewards
 * are parked in storage until ResetTemporaryBoostRewards restores them, and coin rewards stay
 * available. Unlike curses, rewards are not filtered by wave.
 */
using System.Collections.Generic;

using UnityEngine;

public class RewardManager : MonoBehaviour
{
    public List<Reward> coinsRewards;
    public List<Reward> additionalStatsRewards;
    public List<Reward> enhancedSkillRewards;
    public List<Reward> temporaryBoostRewards;
    List<Reward> temporaryBoostRewardsStorage = new List<Reward>();

    public void ResetTemporaryBoostRewards()
    {
        foreach (Reward reward in temporaryBoostRewardsStorage) {
            temporaryBoostRewards.Add(reward);
        }
        temporaryBoostRewardsStorage.Clear();
    }

    public Reward Shuffle()
    {
        // Int arguments exclude the upper bound, so the roll runs from 1 to 100.
        Reward reward = GetRewardByNumber(Random.Range(1, 101));
        reward.Activate();

        return reward;
    }

    Reward GetRewardByNumber(int rewardNumber)
    {
        if (rewardNumber <= 50) {
            return coinsRewards[Random.Range(0, coinsRewards.Count)];
        }
        else if (additionalStatsRewards.Count > 0 && rewardNumber > 50 && rewardNumber <= 75) {
            return TakeAdditionalStatsReward(Random.Range(0, additionalStatsRewards.Count));
        }
        else if (enhancedSkillRewards.Count > 0 && rewardNumber > 75 && rewardNumber <= 85) {
            return TakeEnhancedSkillReward(Random.Range(0, enhancedSkillRewards.Count));
        }
        else if (temporaryBoostRewards.Count > 0 && rewardNumber > 85 && rewardNumber <= 100) {
            return TakeTemporaryBoostReward(Random.Range(0, temporaryBoostRewards.Count));
        }

        // Reached when the pool for the rolled band is empty; for example, a roll of 80 after
        // every enhanced skill reward has been taken.
        return coinsRewards[Random.Range(0, coinsRewards.Count)];
    }

    Reward TakeAdditionalStatsReward(int number)
    {
        Reward reward = additionalStatsRewards[number];
        additionalStatsRewards.RemoveAt(number);
        return reward;
    }

    Reward TakeEnhancedSkillReward(int number)
    {
        Reward reward = enhancedSkillRewards[number];
        enhancedSkillRewards.RemoveAt(number);
        return reward;
    }

    Reward TakeTemporaryBoostReward(int number)
    {
        Reward reward = temporaryBoostRewards[number];
        temporaryBoostRewardsStorage.Add(reward);
        temporaryBoostRewards.RemoveAt(number);
        return reward;
    }
}
