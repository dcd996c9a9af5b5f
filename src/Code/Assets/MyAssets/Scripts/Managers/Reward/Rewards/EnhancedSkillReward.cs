/*
 * Reward that enhances one named skill component on the bandit chosen by BanditNumber.
 */
using UnityEngine;
using System;

[CreateAssetMenu(fileName = "EnhancedSkillReward", menuName = "Rewards/EnhancedSkill")]
public class EnhancedSkillReward : Reward
{
    public string SkillClassName;
    public string rewardText;
    public int banditNumber = 1;

    public override string RewardText { get { return rewardText; } }
    public override int BanditNumber { get { return banditNumber; } }

    public GameObject GetBandit()
    {
        // Numbers 1–3 pick bandit1–bandit3; any other value goes to bandit4.
        switch (BanditNumber) {
            case 1:
                return ReferenceManager.bandit1;
            case 2:
                return ReferenceManager.bandit2;
            case 3:
                return ReferenceManager.bandit3;
            default:
                return ReferenceManager.bandit4;
        }
    }

    public override void Activate()
    {   
        // SkillClassName is resolved with Type.GetType, so a plain class name resolves only for
        // types in the calling assembly or mscorlib; the component found is used through ISkill.
        ISkill skill = GetBandit().GetComponent(Type.GetType(SkillClassName)) as ISkill;
        skill.Enhance();
    }
}
