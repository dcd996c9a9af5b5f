/*
 * Base ScriptableObject for rewards: Activate applies the reward, and RewardText and BanditNumber
 * describe it.
 */
using UnityEngine;

interface IReward
{
    void Activate();
    string RewardText { get; }
}

public abstract class Reward : ScriptableObject, IReward
{
    abstract public void Activate();
    abstract public string RewardText { get; }
    abstract public int BanditNumber { get; }
}
