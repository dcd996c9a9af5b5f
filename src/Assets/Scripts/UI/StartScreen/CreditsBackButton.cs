/*
 * Calls CreditsView.hideCredits whenever Escape is pressed.
 */
using UnityEngine;

namespace Game.UI.StartScreen
{
    public class CreditsBackButton : MonoBehaviour
    {
        public CreditsView CreditsView;

        private void Update()
        {
            if (!Input.GetKeyDown(KeyCode.Escape))
            {
                return;
            }

            CreditsView.hideCredits();
        }
    }
}
