/*
 * Pauses and resumes the game by setting Time.timeScale to 0 or 1 and showing or hiding the pause
 * menu, and exposes the state through Paused for other scripts.
 */
using UnityEngine;

public class PauseGame : MonoBehaviour
{
    public GameObject PauseMenu;

    public bool Paused { get; private set; }

    private void Awake()
    {
        Paused = false;
    }

    public void Pause()
    {
        Time.timeScale = 0f;
        PauseMenu.SetActive(true);

        Paused = true;
    }

    public void Resume()
    {
        Time.timeScale = 1f;
        PauseMenu.SetActive(false);

        Paused = false;
    }
}
