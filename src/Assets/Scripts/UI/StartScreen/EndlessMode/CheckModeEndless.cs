/*
 * At Start, disables the endless-mode button when the saved endless-mode status equals
 * GameProgressRepository.Locked, and enables it for any other status.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.StartScreen.EndlessMode
{
    public class CheckModeEndless : MonoBehaviour
    {
        public Button EndlessModeButton;
        public GameProgressRepository GameProgressRepository;

        private void Start()
        {
            CheckMode(GameProgressRepository.EndlessModeStatus, EndlessModeButton);
        }

        private void CheckMode(int status, Button button)
        {
            if (status == GameProgressRepository.Locked)
            {
                button.interactable = false;
            }
            else
            {
                button.interactable = true;
            }
        }
    }
}
