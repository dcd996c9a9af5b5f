/*
 * At Start, sets each of the four boss buttons on the map from its saved status. Any status other
 * than Locked makes the button clickable and draws its image in white. Locked disables the button
 * and draws the image in black.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.StartScreen
{
    public class MapGameProgressManager : MonoBehaviour
    {
        public Button ZombieLordButton;
        public Button WildZombieHoundButton;
        public Button ArmoredSkeletonButton;
        public Button SkeletonKingButton;

        public Image ZombieLordImage;
        public Image WildZombieHoundImage;
        public Image ArmoredSkeletonImage;
        public Image SkeletonKingImage;

        public GameProgressRepository GameProgressRepository;

        private void Start()
        {
            CheckMode(GameProgressRepository.ZombieLordStatus, ZombieLordButton, ZombieLordImage);
            CheckMode(GameProgressRepository.WildZombieHoundStatus, WildZombieHoundButton, WildZombieHoundImage);
            CheckMode(GameProgressRepository.ArmoredSkeletonStatus, ArmoredSkeletonButton, ArmoredSkeletonImage);
            CheckMode(GameProgressRepository.SkeletonKingStatus, SkeletonKingButton, SkeletonKingImage);
        }

        private void CheckMode(int status, Button button, Image image)
        {
            if (status != GameProgressRepository.Locked)
            {
                EnableMode(button, image);
            }
            else
            {
                DisableMode(button, image);
            }
        }

        private void EnableMode(Button button, Image image)
        {
            button.interactable = true;
            // White leaves the sprite's own colors as they are, because an Image's color
            // multiplies the sprite.
            image.color = Color.white;
        }

        private void DisableMode(Button button, Image image)
        {
            button.interactable = false;
            // Black multiplies every pixel to black and keeps only the sprite's alpha, so just the
            // outline remains visible.
            image.color = Color.black;
        }
    }
}
