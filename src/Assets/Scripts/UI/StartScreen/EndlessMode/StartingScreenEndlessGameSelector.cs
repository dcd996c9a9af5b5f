/*
 * Starts endless mode from the start screen by closing the modal, marking endless mode in the
 * level selector and asking LoadOnClick to load scene 1 asynchronously.
 */
using UnityEngine;

namespace Game.UI.StartScreen.EndlessMode
{
    public class StartingScreenEndlessGameSelector : MonoBehaviour
    {
        public GameLevelSelector GameLevelSelector;
        public LoadOnClick LoadOnClick;
        public GameObject EndlessGameModal;

        public void StartEndlessGameMode()
        {
            EndlessGameModal.SetActive(false);
            GameLevelSelector.setEndlessMode();
            LoadOnClick.LoadSceneAsync(1);
        }
    }
}
