/*
 * Hides the unlock modal in Awake and enables it in Start only when GameProgressManager reports a
 * pending unlock. Enabling it runs the modal's OnEnable, which fills it in.
 */
using UnityEngine;

namespace Game.UI.NewModeUnlockedModal
{
    public class NewModeUnlockedModalHelper : MonoBehaviour
    {
        public GameProgressManager GameProgressManager;
        public GameObject Modal;

        private void Awake()
        {
            Modal.SetActive(false);
        }

        private void Start ()
        {
            if (GameProgressManager.GetNewUnlocked() == GameProgressManager.NoneNewUnlocked)
            {
                return;
            }

            Modal.SetActive(true);
        }
    }
}
