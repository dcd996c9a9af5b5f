/*
 * Quits the application on Escape, but only while the menu camera is enabled and only when the ad
 * SDK does not handle the back press first.
 */
using UnityEngine;

namespace Game.UI.StartScreen
{
    public class ExitButton : MonoBehaviour
    {
        public ExitApplication ExitApplication;
        public Camera MenuMainCamera;

        private void Update()
        {
            if (!Input.GetKeyDown(KeyCode.Escape))
            {
                return;
            }

            if (!MenuMainCamera.enabled)
            {
                // Exit is only possible on start screen
                return;
            }

            if (Heyzap.HeyzapAds.OnBackPressed())
            {
                // Close interstatial ads
                return;
            }

            ExitApplication.Exit();
        }
    }
}
