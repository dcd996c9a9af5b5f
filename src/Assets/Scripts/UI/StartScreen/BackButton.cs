/*
 * On Escape, returns the start screen from the map to the menu view, unless the ad SDK handles the
 * back press first.
 */
using UnityEngine;

namespace Game.UI.StartScreen
{
    public class BackButton : MonoBehaviour
    {
        public LevelSelectorMapView LevelSelectorMapView;

        private void Update()
        {
            if (!Input.GetKeyDown(KeyCode.Escape))
            {
                return;
            }

            if (Heyzap.HeyzapAds.OnBackPressed())
            {
                // Close interstatial ads
                return;
            }

            LevelSelectorMapView.BackToMenu();
        }
    }
}
