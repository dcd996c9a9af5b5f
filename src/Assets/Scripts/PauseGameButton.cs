/*
 * Toggles pause through the PauseGame on the same object when Escape is pressed. The key is
 * ignored while the help screen or the consumables menu is active. It is also ignored when the ad
 * SDK reports that it consumed the back press.
 */
using UnityEngine;

[RequireComponent(typeof(PauseGame))]
public class PauseGameButton : MonoBehaviour
{
    private PauseGame _pauseGame;
    public GameObject HelpScreen;
    public GameObject ConsumablesMenu;

    private void Awake()
    {
        _pauseGame = GetComponent<PauseGame>();
    }

    private void Update()
    {
        if (!Input.GetKeyDown(KeyCode.Escape))
        {
            return;
        }

        if (HelpScreen.activeSelf || ConsumablesMenu.activeSelf)
        {
            return;
        }

        if (Heyzap.HeyzapAds.OnBackPressed())
        {
            // Close interstatial ads
            return;
        }

        if (_pauseGame.Paused)
        {
            _pauseGame.Resume();
        }
        else
        {
            _pauseGame.Pause();
        }
    }
}
