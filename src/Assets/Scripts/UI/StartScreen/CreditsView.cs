/*
 * Moves between the menu and the credits with a camera pan. Show hides the menu, pans left and
 * waits for the camera to stop before activating the credits. Hide does the reverse by panning
 * right. Showing also sends an analytics event.
 */
using System.Collections;
using UnityEngine;

public class CreditsView : MonoBehaviour
{
    public MoveCameraForCreditsView moveCamera;
    public GameObject creditsViewObject;
    public GameObject menuViewObject;

    public void showCredits()
    {
        StartCoroutine(Show());
        AnalyticsCustomEvents.CreditsButtonClickedEvent();
    }

    public void hideCredits()
    {
        StartCoroutine(Hide());
    }

    IEnumerator Show()
    {
        menuViewObject.SetActive(false);
        moveCamera.moveLeft(1);
        while (moveCamera.IsMoving)
        {
            yield return null;
        }
        creditsViewObject.SetActive(true);
    }

    IEnumerator Hide()
    {
        creditsViewObject.SetActive(false);
        moveCamera.moveRight(1);
        while (moveCamera.IsMoving)
        {
            yield return null;
        }
        menuViewObject.SetActive(true);
    }
}
