/*
 * Announces a newly unlocked game mode each time the modal is enabled. OnEnable asks
 * GameProgressManager for the pending key and stops when it equals NoneNewUnlocked. Otherwise
 * ShowModal hides all five images, shows the one matching the key, and sets the text to the prefix
 * plus the mode's name. It then passes the key to MakeUnlocked.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.NewModeUnlockedModal
{
    public class NewModeUnlockedModal : MonoBehaviour
    {
        public GameProgressManager GameProgressManager;
        public GameObject ZombieLordImage;
        public GameObject WildZombieHoundImage;
        public GameObject ArmoredSkeletonImage;
        public GameObject SkeletonKingImage;
        public GameObject EndlessModeImage;
        public Text NewModeUnlockedText;

        private string _newUnlockedKey;
        private readonly string _newModeUnlockedPrefix = "New game mode unlocked: ";
        private readonly string _zombieLordText = "Zombie Lord";
        private readonly string _wildZombieHoundText = "Wild Zombie Hound";
        private readonly string _armoredSkeletonText = "Armored Skeleton";
        private readonly string _skeletonKingText = "Skeleton King";
        private readonly string _endlessModeText = "Endless Mode";

        private void OnEnable()
        {
            _newUnlockedKey = GameProgressManager.GetNewUnlocked();

            // With nothing pending, the modal keeps whatever images and text it last showed.
            if (_newUnlockedKey == GameProgressManager.NoneNewUnlocked)
            {
                return;
            }

            ShowModal();
        }

        private void ShowModal()
        {
            // The images are reset first because the same modal can be enabled again for a
            // different key. Without the reset, an earlier image would stay visible.
            ZombieLordImage.SetActive(false);
            WildZombieHoundImage.SetActive(false);
            ArmoredSkeletonImage.SetActive(false);
            SkeletonKingImage.SetActive(false);
            EndlessModeImage.SetActive(false);

            // Each key is tested in its own if. A key that matches none leaves every image hidden
            // and the text unchanged, but it is still passed to MakeUnlocked. For example,
            // WildZombieHoundKey gives "New game mode unlocked: Wild Zombie Hound".
            if (_newUnlockedKey == GameProgressRepository.ZombieLordKey)
            {
                ZombieLordImage.SetActive(true);
                NewModeUnlockedText.text = _newModeUnlockedPrefix + _zombieLordText;
            }

            if (_newUnlockedKey == GameProgressRepository.WildZombieHoundKey)
            {
                WildZombieHoundImage.SetActive(true);
                NewModeUnlockedText.text = _newModeUnlockedPrefix + _wildZombieHoundText;
            }

            if (_newUnlockedKey == GameProgressRepository.ArmoredSkeletonKey)
            {
                ArmoredSkeletonImage.SetActive(true);
                NewModeUnlockedText.text = _newModeUnlockedPrefix + _armoredSkeletonText;
            }

            if (_newUnlockedKey == GameProgressRepository.SkeletonKingKey)
            {
                SkeletonKingImage.SetActive(true);
                NewModeUnlockedText.text = _newModeUnlockedPrefix + _skeletonKingText;
            }

            if (_newUnlockedKey == GameProgressRepository.EndlessModeKey)
            {
                EndlessModeImage.SetActive(true);
                NewModeUnlockedText.text = _newModeUnlockedPrefix + _endlessModeText;
            }

            GameProgressManager.MakeUnlocked(_newUnlockedKey);
        }
    }
}
