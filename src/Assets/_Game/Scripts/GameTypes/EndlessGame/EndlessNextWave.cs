/*
 * Builds the enemy counts for one endless wave. NextWave picks one of eight wave templates at
 * random. Each template fills a fresh dictionary, keyed by enemy type name, with a count for every
 * one of the same twelve keys, using zero where a type is absent. Most templates scale their
 * counts linearly with the wave number capped at 10. One template uses small random counts, and
 * one scales randomly with the uncapped wave number. The portal keys count portals, not enemies.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.GameTypes.EndlessGame
{
    public static class EndlessNextWave
    {
        // ReSharper disable once CyclomaticComplexity
        public static Dictionary<string, int> NextWave(int waveNumber)
        {
            // Kept before the cap, so the last template can still grow past wave 10.
            var realWaveNumber = waveNumber;
            if (waveNumber > 10)
            {
                // Caps the scaling for the linear templates: wave 15 gives the same counts as wave
                // 10.
                waveNumber = 10;
            }
            
            // Unity's integer Range excludes its upper bound, so this yields 1 to 8 with equal
            // chance, one value per template.
            switch (UnityEngine.Random.Range(1, 8 + 1))
            {
                case 1:
                    return MixedWave(waveNumber, new Dictionary<string, int>());
                case 2:
                    return ZombiesWave(waveNumber, new Dictionary<string, int>());
                case 3:
                    return SkeletonsWave(waveNumber, new Dictionary<string, int>());
                case 4:
                    return GreenSkeletonsWave(waveNumber, new Dictionary<string, int>());
                case 5:
                    return ArchersAndGiants(waveNumber, new Dictionary<string, int>());
                case 6:
                    return HoundsAndSkeletons(waveNumber, new Dictionary<string, int>());
                case 7:
                    return Portals2To5(waveNumber, new Dictionary<string, int>());
                case 8:
                    return RealWaveNumberRandom(realWaveNumber, new Dictionary<string, int>());
                default:
                    return MixedWave(waveNumber, new Dictionary<string, int>());
            }
        }

        /// <summary>
        /// Wave 4 gives 32 skeletons, 18 archers, 28 zombies, 17 servants, 28 giants, 45 zombie
        /// hounds, no skeleton hounds, one plain portal, 60 green skeletons and 40 green archers.
        /// </summary>
        private static Dictionary<string, int> MixedWave(int waveNumber, Dictionary<string, int> nextWave)
        {
            nextWave["Skeleton"] = 8 + 6 * waveNumber;
            nextWave["ArcherSkeleton"] = 2 + 4 * waveNumber;
            nextWave["Zombie"] = 8 + 5 * waveNumber;
            nextWave["ZombieServant"] = 5 + 3 * waveNumber;
            // Giants and zombie hounds appear only on even wave numbers and skeleton hounds only
            // on odd ones, so the two hound kinds never share a wave in this template.
            nextWave["ZombieGiant"] = waveNumber % 2 == 0 ? 4 + 6 * waveNumber : 0;
            nextWave["ZombieHound"] = waveNumber % 2 == 0 ? 5 + 10 * waveNumber : 0;
            nextWave["SkeletonHound"] =  waveNumber % 2 != 0 ? 10 + 5 * waveNumber : 0;
            // Each portal kind appears only at one exact wave number (4, 5 or 6). From wave 7 on,
            // including every capped wave, this template has no portals.
            nextWave["Portal"] = waveNumber == 4 ? 1 : 0;
            nextWave["PortalGreenSkeletons"] = waveNumber == 5 ? 1 : 0;
            nextWave["PortalGreenSkeletonArchers"] = waveNumber == 6 ? 1 : 0;
            nextWave["GreenSkeleton"] = 16 + 11 * waveNumber;
            nextWave["GreenSkeletonArcher"] = 4 + 9 * waveNumber;
            return nextWave;
        }
        
        /// <summary>
        /// Uses only the four zombie kinds. Wave 3 gives 38 zombies, 26 servants, 25 giants and 35
        /// hounds.
        /// </summary>
        private static Dictionary<string, int> ZombiesWave(int waveNumber, Dictionary<string, int> nextWave)
        {
            nextWave["Skeleton"] = 0;
            nextWave["ArcherSkeleton"] = 0;
            nextWave["Zombie"] = 8 + 10 * waveNumber;
            nextWave["ZombieServant"] = 5 + 7 * waveNumber;
            nextWave["ZombieGiant"] = 4 + 7 * waveNumber;
            nextWave["ZombieHound"] = 5 + 10 * waveNumber;
            nextWave["SkeletonHound"] =  0;
            nextWave["Portal"] =  0;
            nextWave["PortalGreenSkeletons"] = 0;
            nextWave["PortalGreenSkeletonArchers"] = 0;
            nextWave["GreenSkeleton"] =  0;
            nextWave["GreenSkeletonArcher"] = 0;
            return nextWave;
        }

        /// <summary>
        /// Uses skeletons, skeleton archers and skeleton hounds. Wave 2 gives 32, 22 and 30 of
        /// them.
        /// </summary>
        private static Dictionary<string, int> SkeletonsWave(int waveNumber, Dictionary<string, int> nextWave)
        {
            nextWave["Skeleton"] = 8 + 12 * waveNumber;
            nextWave["ArcherSkeleton"] = 2 + 10 * waveNumber;
            nextWave["Zombie"] = 0;
            nextWave["ZombieServant"] = 0;
            nextWave["ZombieGiant"] = 0;
            nextWave["ZombieHound"] = 0;
            nextWave["SkeletonHound"] =  10 + 10 * waveNumber;
            nextWave["Portal"] =  0;
            nextWave["PortalGreenSkeletons"] = 0;
            nextWave["PortalGreenSkeletonArchers"] = 0;
            nextWave["GreenSkeleton"] =  0;
            nextWave["GreenSkeletonArcher"] = 0;
            return nextWave;
        }

        private static Dictionary<string, int> GreenSkeletonsWave(int waveNumber, Dictionary<string, int> nextWave)
        {
            nextWave["Skeleton"] = 0;
            nextWave["ArcherSkeleton"] = 0;
            nextWave["Zombie"] = 0;
            nextWave["ZombieServant"] = 0;
            nextWave["ZombieGiant"] = 0;
            nextWave["ZombieHound"] = 0;
            nextWave["SkeletonHound"] =  0;
            nextWave["Portal"] =  0;
            // Below wave 6 there is one portal of each green kind. From wave 6 on, Range(1, 3)
            // gives 1 or 2, drawn separately for each kind.
            nextWave["PortalGreenSkeletons"] = waveNumber < 6 ? 1 : UnityEngine.Random.Range(1, 3);
            nextWave["PortalGreenSkeletonArchers"] = waveNumber < 6 ? 1 : UnityEngine.Random.Range(1, 3);
            nextWave["GreenSkeleton"] = 16 + 12 * waveNumber;
            nextWave["GreenSkeletonArcher"] = 4 + 9 * waveNumber;
            return nextWave;
        }

        /// <summary>
        /// Wave 5 gives 52 archers, 5 servants, 54 giants, 54 green archers, one plain portal and
        /// one green-archer portal.
        /// </summary>
        private static Dictionary<string, int> ArchersAndGiants(int waveNumber, Dictionary<string, int> nextWave)
        {
            nextWave["Skeleton"] = 0;
            nextWave["ArcherSkeleton"] = 2 + 10 * waveNumber;
            nextWave["Zombie"] = 0;
            nextWave["ZombieServant"] = waveNumber;
            nextWave["ZombieGiant"] = 4 + 10 * waveNumber;
            nextWave["ZombieHound"] = 0;
            nextWave["SkeletonHound"] =  0;
            nextWave["Portal"] =  waveNumber < 6 ? 1 : UnityEngine.Random.Range(1, 3);
            nextWave["PortalGreenSkeletons"] = 0;
            nextWave["PortalGreenSkeletonArchers"] = waveNumber < 6 ? 1 : UnityEngine.Random.Range(1, 3);
            nextWave["GreenSkeleton"] = 0;
            nextWave["GreenSkeletonArcher"] = 4 + 10 * waveNumber;
            return nextWave;
        }
        
        /// <summary>
        /// Wave 1 gives 18 skeletons, 15 zombie hounds, 20 skeleton hounds and 20 green skeletons,
        /// plus one green-skeleton portal, since wave 1 is below 6.
        /// </summary>
        private static Dictionary<string, int> HoundsAndSkeletons(int waveNumber, Dictionary<string, int> nextWave)
        {
            nextWave["Skeleton"] = 8 + 10 * waveNumber;
            nextWave["ArcherSkeleton"] = 0;
            nextWave["Zombie"] = 0;
            nextWave["ZombieServant"] = 0;
            nextWave["ZombieGiant"] = 0;
            nextWave["ZombieHound"] = 5 + 10 * waveNumber;
            nextWave["SkeletonHound"] =  10 + 10 * waveNumber;
            nextWave["Portal"] =  0;
            nextWave["PortalGreenSkeletons"] = waveNumber < 6 ? 1 : UnityEngine.Random.Range(1, 3);
            nextWave["PortalGreenSkeletonArchers"] = 0;
            nextWave["GreenSkeleton"] =  10 + 10 * waveNumber;
            nextWave["GreenSkeletonArcher"] = 0;
            return nextWave;
        }
        
        /// <summary>
        /// Ignores the wave number. Every enemy kind gets 2 to 5, because Range(2, 6) excludes 6,
        /// and each portal kind gets exactly 2.
        /// </summary>
        private static Dictionary<string, int> Portals2To5(int waveNumber, Dictionary<string, int> nextWave)
        {
            nextWave["Skeleton"] = UnityEngine.Random.Range(2, 6);
            nextWave["ArcherSkeleton"] = UnityEngine.Random.Range(2, 6);
            nextWave["Zombie"] = UnityEngine.Random.Range(2, 6);
            nextWave["ZombieServant"] = UnityEngine.Random.Range(2, 6);
            nextWave["ZombieGiant"] = UnityEngine.Random.Range(2, 6);
            nextWave["ZombieHound"] = UnityEngine.Random.Range(2, 6);
            nextWave["SkeletonHound"] =  UnityEngine.Random.Range(2, 6);
            nextWave["Portal"] =  2;
            nextWave["PortalGreenSkeletons"] = 2;
            nextWave["PortalGreenSkeletonArchers"] = 2;
            nextWave["GreenSkeleton"] = UnityEngine.Random.Range(2, 6);
            nextWave["GreenSkeletonArcher"] = UnityEngine.Random.Range(2, 6);
            return nextWave;
        }
        
        /// <summary>
        /// Receives the uncapped wave number, so the counts keep growing with the wave. At wave 25
        /// each enemy kind gets 1 to 24, and each portal kind gets 1 or 2.
        /// </summary>
        private static Dictionary<string, int> RealWaveNumberRandom(int waveNumber, Dictionary<string, int> nextWave)
        {
            nextWave["Skeleton"] = UnityEngine.Random.Range(1, waveNumber);
            nextWave["ArcherSkeleton"] = UnityEngine.Random.Range(1, waveNumber);
            nextWave["Zombie"] = UnityEngine.Random.Range(1, waveNumber);
            nextWave["ZombieServant"] = UnityEngine.Random.Range(1, waveNumber);
            nextWave["ZombieGiant"] = UnityEngine.Random.Range(1, waveNumber);
            nextWave["ZombieHound"] = UnityEngine.Random.Range(1, waveNumber);
            nextWave["SkeletonHound"] =  UnityEngine.Random.Range(1, waveNumber);
            nextWave["Portal"] = UnityEngine.Random.Range(1, 3);
            nextWave["PortalGreenSkeletons"] = UnityEngine.Random.Range(1, 3);
            nextWave["PortalGreenSkeletonArchers"] = UnityEngine.Random.Range(1, 3);
            nextWave["GreenSkeleton"] = UnityEngine.Random.Range(1, waveNumber);
            nextWave["GreenSkeletonArcher"] = UnityEngine.Random.Range(1, waveNumber);
            return nextWave;
        }
    }
}
