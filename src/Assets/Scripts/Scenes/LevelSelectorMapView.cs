/*
 * Switches the start screen between the menu and the map by enabling one of two cameras and
 * activating the matching canvas. Awake starts with the menu camera on and the map canvas hidden.
 */
using UnityEngine;

public class LevelSelectorMapView : MonoBehaviour
{
    public GameObject LoadingScreen;
    public Camera MenuMainCamera;
    public Camera MapViewCamera;

    public GameObject MenuCanvasGO;
    public GameObject MapCanvasGO;

    private void Awake()
    {
        MenuMainCamera.enabled = true;
        MapViewCamera.enabled = false;
        MapCanvasGO.SetActive(false);
    }

    public void ShowMap()
    {
        PrepareMapView();
    }

    public void BackToMenu()
    {
        PrepareMenuView();
    }

    private void PrepareMapView()
    {
        // ExitButton treats an enabled menu camera as the start screen being shown, so these flags
        // also act as view state.
        MenuMainCamera.enabled = false;
        MapViewCamera.enabled = true;

        MenuCanvasGO.SetActive(false);
        MapCanvasGO.SetActive(true);
    }

    private void PrepareMenuView()
    {
        MenuMainCamera.enabled = true;
        MapViewCamera.enabled = false;

        MenuCanvasGO.SetActive(true);
        MapCanvasGO.SetActive(false);
    }
}
