/*
 * Advances the story unlock chain through GameProgressRepository: necromancer, zombie lord, hound,
 * armored skeleton, skeleton king, then endless mode. Each defeat marks the next entry as newly
 * unlocked. GetNewUnlocked reports the first such entry in chain order, and MakeUnlocked moves an
 * entry to the plain unlocked state.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// RequireComponent makes Unity add the repository that Awake fetches if it is missing.
    /// </summary>
    [RequireComponent(typeof(GameProgressRepository))]
    public class GameProgressManager : MonoBehaviour
    {

        /// <summary>
        /// Returned by GetNewUnlocked when no entry is newly unlocked; it is not a repository key.
        /// </summary>
        public const string NoneNewUnlocked = "none";


        private GameProgressRepository _gameProgressRepo;

        private void Awake()
        {


            _gameProgressRepo = GetComponent<GameProgressRepository>();
        }


        public void NecromancerDefeated()
        {
            // Only a locked entry changes, so beating the necromancer again never turns an already
            // unlocked zombie lord back into newly unlocked.
            if (_gameProgressRepo.ZombieLordStatus == GameProgressRepository.Locked)
            {
                _gameProgressRepo.MakeNewUnlocked(GameProgressRepository.ZombieLordKey);
            }
        }

        public void ZombieLordDefeated()
        {
            if (_gameProgressRepo.WildZombieHoundStatus == GameProgressRepository.Locked)
                _gameProgressRepo.MakeNewUnlocked(GameProgressRepository.WildZombieHoundKey);
        }

        public void WildZombieHoundDefeated()
        {
            if (_gameProgressRepo.ArmoredSkeletonStatus == GameProgressRepository.Locked)
                _gameProgressRepo.MakeNewUnlocked(GameProgressRepository.ArmoredSkeletonKey);
        }


        public void ArmoredSkeletonDefeated()
        {
            if (_gameProgressRepo.SkeletonKingStatus == GameProgressRepository.Locked)
                _gameProgressRepo.MakeNewUnlocked(GameProgressRepository.SkeletonKingKey);
        }

        public void SkeletonKingDefeated()
        {
            if (_gameProgressRepo.EndlessModeStatus == GameProgressRepository.Locked)
                _gameProgressRepo.MakeNewUnlocked(GameProgressRepository.EndlessModeKey);
        }


        public string GetNewUnlocked()
        {
            // If several entries are newly unlocked, the earliest in the chain wins; the others
            // come back on later calls once MakeUnlocked clears it.
            if (_gameProgressRepo.ZombieLordStatus == GameProgressRepository.NewUnlocked)
            {
                return GameProgressRepository.ZombieLordKey;
            }
            else if (_gameProgressRepo.WildZombieHoundStatus == GameProgressRepository.NewUnlocked)
            {
                return GameProgressRepository.WildZombieHoundKey;
            }
            else if (_gameProgressRepo.ArmoredSkeletonStatus == GameProgressRepository.NewUnlocked)
            {
                return GameProgressRepository.ArmoredSkeletonKey;
            }
            else if (_gameProgressRepo.SkeletonKingStatus == GameProgressRepository.NewUnlocked)
            {
                return GameProgressRepository.SkeletonKingKey;
            }
            else if (_gameProgressRepo.EndlessModeStatus == GameProgressRepository.NewUnlocked)
            {
                return GameProgressRepository.EndlessModeKey;
            }
            else
            {
                return NoneNewUnlocked;
            }
        }

        public void MakeUnlocked(string key)
        {
            _gameProgressRepo.MakeUnlocked(key);
        }
        

    }
}
