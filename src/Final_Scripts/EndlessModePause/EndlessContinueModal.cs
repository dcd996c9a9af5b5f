/*
 * Shows a continue-or-exit modal as a coroutine that yields every frame until a button closes it;
 * the caller reads ShouldContinue after the coroutine ends.
 */
using System.Collections;
using UnityEngine;

namespace Game.GameTypes.EndlessGame
{
    public class EndlessContinueModal : MonoBehaviour
    {
        public GameObject ModalObject;

        public bool ShouldContinue { get; private set; }
        private bool _modalIsShown;

        public IEnumerator Show()
        {
            ModalObject.SetActive(true);
            _modalIsShown = true;
            while (_modalIsShown)
            {
                yield return new WaitForEndOfFrame();
            }
        }

        public void ContinueButtonClick()
        {
            // This is set before the modal closes, so the caller sees the choice when the wait
            // loop exits.
            ShouldContinue = true;
            ModalObject.SetActive(false);
            _modalIsShown = false;
        }

        public void ExitButtonClick()
        {
            ShouldContinue = false;
            ModalObject.SetActive(false);
            _modalIsShown = false;
        }
    }
}
