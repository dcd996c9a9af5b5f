/*
 * Plays the start-screen intro. The camera jumps four steps left, the loading screen hides, and
 * the camera glides back right using slower speed settings. After the glide it shows the menu, or
 * it shows the policy modal first when the policy is not yet accepted. It then restores the
 * camera's usual speeds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using Game.UI.StartScreen.Policy;

public class StartingScreenManager : MonoBehaviour
{
    public GameObject loadingScreen;
    public LevelSelectorMapView LevelSelectorMapView;
    public MoveCameraForCreditsView moveCamera;
    public GameObject menuView;
    public PolicyAccept PolicyAccept;
    private bool skipMovement;

    void Awake()
    {
        GameDifficultiesService.Init();
        this.menuView.SetActive(false);
        this.loadingScreen.SetActive(true);

        // SceneLoaded may set skipMovement before or during the intro, so the handler is attached
        // this early.
        SceneManager.sceneLoaded += SceneLoaded;
    }

    private IEnumerator Start()
    {
        this.moveCamera.initSpeed = .05f;
        this.moveCamera.incSpeed = .005f;
        this.moveCamera.moveLeftInstant(4);
        this.loadingScreen.SetActive(false);
        this.moveCamera.moveRight(4);
        // While skipping, finishMovement ends the glide, and the camera's Move coroutine then
        // snaps to the end position.
        while (this.moveCamera.IsMoving)
        {
            if (skipMovement)
            {
                this.moveCamera.finishMovement();
            }
            yield return null;
        }

        if (PolicyAccept.IsPolicyAccepted())
        {
            this.menuView.SetActive(true);
        }
        else
        {
            PolicyAccept.ShowPolicy(this.menuView);
        }

        // These values match the field defaults in MoveCameraForCreditsView, so later moves run at
        // normal pace.
        this.moveCamera.initSpeed = .25f;
        this.moveCamera.incSpeed = .025f;
    }

    private void SceneLoaded(Scene scene, LoadSceneMode m)
    {
        // When the previous scene had index 1, the intro glide is cut short and the level map
        // opens.
        if (PreviousScene.getSceneIndex() == 1)
        {
            skipMovement = true;
            LevelSelectorMapView.ShowMap();
        }
    }

    private void OnDestroy()
    {
        // sceneLoaded is a static event, so unsubscribing stops it from calling into a destroyed
        // object.
        SceneManager.sceneLoaded -= SceneLoaded;
    }
}
