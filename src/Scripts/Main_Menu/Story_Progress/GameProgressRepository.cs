/*
 * Stores the unlock state of each story boss and of endless mode as PlayerPrefs integers, and
 * caches them in read-only properties. A missing necromancer key marks the first run; it seeds the
 * necromancer as unlocked and the rest as locked. Every write goes through MakeNewUnlocked or
 * MakeUnlocked, which save one key and then reload every cached status so the properties stay in
 * step.
 */
using UnityEngine;

namespace Game
{
    public class GameProgressRepository : MonoBehaviour
    {
        public const string NecromancerKey = "GP_B1";
        public const string ZombieLordKey = "GP_B2";
        public const string WildZombieHoundKey = "GP_B3";
        public const string ArmoredSkeletonKey = "GP_B4";
        public const string SkeletonKingKey = "GP_B5";
        public const string EndlessModeKey = "GP_EM";

        /// <summary>
        /// Status codes are 0 for locked, 1 for newly unlocked and 2 for unlocked; the properties
        /// hold these raw codes.
        /// </summary>
        public const int Locked = 0;
        public const int NewUnlocked = 1;
        public const int Unlocked = 2;

        public int NecromancerStatus { get; private set; }
        public int ZombieLordStatus { get; private set; }
        public int WildZombieHoundStatus { get; private set; }
        public int ArmoredSkeletonStatus { get; private set; }
        public int SkeletonKingStatus { get; private set; }
        
        public int EndlessModeStatus { get; private set; }

        private void Awake()
        {
            InitializeGameProgress();
        }


        private void InitializeGameProgress()
        {
            // Seeding happens only when the necromancer key is absent; any other missing key reads
            // as 0 through GetInt, which means locked.
            if (!PlayerPrefs.HasKey(GameProgressRepository.NecromancerKey))
            {
                PlayerPrefs.SetInt(GameProgressRepository.NecromancerKey, GameProgressRepository.Unlocked);
                PlayerPrefs.SetInt(GameProgressRepository.ZombieLordKey, GameProgressRepository.Locked);
                PlayerPrefs.SetInt(GameProgressRepository.WildZombieHoundKey, GameProgressRepository.Locked);
                PlayerPrefs.SetInt(GameProgressRepository.ArmoredSkeletonKey, GameProgressRepository.Locked);
                PlayerPrefs.SetInt(GameProgressRepository.SkeletonKingKey, GameProgressRepository.Locked);
                PlayerPrefs.SetInt(GameProgressRepository.EndlessModeKey, GameProgressRepository.Locked);
            }
            NecromancerStatus = PlayerPrefs.GetInt(GameProgressRepository.NecromancerKey);
            ZombieLordStatus = PlayerPrefs.GetInt(GameProgressRepository.ZombieLordKey);
            WildZombieHoundStatus = PlayerPrefs.GetInt(GameProgressRepository.WildZombieHoundKey);
            ArmoredSkeletonStatus = PlayerPrefs.GetInt(GameProgressRepository.ArmoredSkeletonKey);
            SkeletonKingStatus = PlayerPrefs.GetInt(GameProgressRepository.SkeletonKingKey);
            EndlessModeStatus = PlayerPrefs.GetInt(GameProgressRepository.EndlessModeKey);
            
        }

        public void MakeNewUnlocked(string key)
        {
            // Any key string is written as given; only the six known keys show up in the cached
            // properties.
            PlayerPrefs.SetInt(key, GameProgressRepository.NewUnlocked);
            InitializeGameProgress();
        }

        public void MakeUnlocked(string key)
        {
            PlayerPrefs.SetInt(key, GameProgressRepository.Unlocked);
            InitializeGameProgress();
        }
    }
}
