/*
 * Chooses boss levels for endless mode while avoiding recent repeats. The list holds boss ids 1 to
 * 5, and each chosen id is moved to the end. Roll picks only from the first three slots, so the
 * two ids at the back cannot come up next; after the first roll these are the two latest picks.
 * Init must run before Roll.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.GameTypes.EndlessGame
{
    public static class RandomBossHelper
    {
        private static List<int> _bosses;
        private static int _nextBoss = 0;

        public static void Init()
        {
            _bosses = new List<int>
            {
                1, 2, 3, 4, 5
            };
            
            // Range(1, 6) yields 1 to 5. This pick is only pushed to the back, so it cannot be the
            // first boss rolled. For example, picking 3 gives [1,2,4,5,3], and a roll at index 1
            // then takes 2, leaving [1,4,5,3,2].
            _nextBoss = Random.Range(1, 6);
            _bosses.Remove(_nextBoss);
            _bosses.Add(_nextBoss);
        }

        public static string Roll()
        {
            var randomIndex = Random.Range(0, 3);
            _nextBoss = _bosses[randomIndex];
            _bosses.Remove(_nextBoss);
            _bosses.Add(_nextBoss);
            
            return BossLevelByIndex(_nextBoss);
        }

        /// <summary>
        /// Any id outside 1 to 4 falls to the default, so 5 maps to the skeleton king.
        /// </summary>
        private static string BossLevelByIndex(int nextBoss)
        {
            switch (nextBoss)
            {
                case 1:
                    return "normal: necromancer";
                case 2:
                    return "normal: zombie lord";
                case 3:
                    return "normal: wild zombie hound";
                case 4:
                    return "normal: armored skeleton";
                default:
                    return "normal: skeleton king";
            }
        }
    }
}
