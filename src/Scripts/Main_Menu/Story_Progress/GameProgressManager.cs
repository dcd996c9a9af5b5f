using UnityEngine;

namespace Game
{
    [RequireComponent(typeof(GameProgressRepository))]
    public class GameProgressManager : MonoBehaviour
    {

        public const string NoneNewUnlocked = "none";


        private GameProgressRepository _gameProgressRepo;

        private void Awake()
        {


            _gameProgressRepo = GetComponent<GameProgressRepository>();
        }


        public void NecromancerDefeated()
        {
            if (_gameProgressRepo.ZombieLordStatus == 0)
            {
                _gameProgressRepo.MakeNewUnlocked(GameProgressRepository.ZombieLordKey);
            }
        }

        public void ZombieLordDefeated()
        {
            if (_gameProgressRepo.WildZombieHoundStatus == 0)
                _gameProgressRepo.MakeNewUnlocked(GameProgressRepository.WildZombieHoundKey);
        }

        public void WildZombieHoundDefeated()
        {
            if (_gameProgressRepo.ArmoredSkeletonStatus == 0)
                _gameProgressRepo.MakeNewUnlocked(GameProgressRepository.ArmoredSkeletonKey);
        }


        public void ArmoredSkeletonDefeated()
        {
            if (_gameProgressRepo.SkeletonKingStatus == 0)
                _gameProgressRepo.MakeNewUnlocked(GameProgressRepository.SkeletonKingKey);
        }

        public void SkeletonKingDefeated()
        {
            if (_gameProgressRepo.EndlessModeStatus == 0)
                _gameProgressRepo.MakeNewUnlocked(GameProgressRepository.EndlessModeKey);
        }


        public string GetNewUnlocked()
        {
            if (_gameProgressRepo.ZombieLordStatus == 1)
            {
                return GameProgressRepository.ZombieLordKey;
            }
            else if (_gameProgressRepo.WildZombieHoundStatus == 1)
            {
                return GameProgressRepository.WildZombieHoundKey;
            }
            else if (_gameProgressRepo.ArmoredSkeletonStatus == 1)
            {
                return GameProgressRepository.ArmoredSkeletonKey;
            }
            else if (_gameProgressRepo.SkeletonKingStatus == 1)
            {
                return GameProgressRepository.SkeletonKingKey;
            }
            else if (_gameProgressRepo.EndlessModeStatus == 1)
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
