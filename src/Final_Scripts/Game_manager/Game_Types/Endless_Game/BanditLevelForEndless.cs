/*
 * Prepares the four bandits for endless mode by raising each one's level and skill points by 14,
 * then forcing a level-up on its experience component.
 */
using UnityEngine;

namespace Game.GameTypes.EndlessGame
{
    public class BanditLevelForEndless : MonoBehaviour
    {
        public Stats b1Stats;
        public Stats b2Stats;
        public Stats b3Stats;
        public Stats b4Stats;

        public BanditExperience b1Exp;
        public BanditExperience b2Exp;
        public BanditExperience b3Exp;
        public BanditExperience b4Exp;
        
        

        /// <summary>
        /// The values are added, not set, so each extra call raises them by another 14.
        /// </summary>
        public void Init()
        {
            b1Stats.Level += 14;
            b2Stats.Level += 14;
            b3Stats.Level += 14;
            b4Stats.Level += 14;

            b1Stats.SkillPoints += 14;
            b2Stats.SkillPoints += 14;
            b3Stats.SkillPoints += 14;
            b4Stats.SkillPoints += 14;

            b1Exp.ForceLevelUp();
            b2Exp.ForceLevelUp();
            b3Exp.ForceLevelUp();
            b4Exp.ForceLevelUp();


        }


    }
}
