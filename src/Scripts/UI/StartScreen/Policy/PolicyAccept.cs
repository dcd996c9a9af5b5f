/*
 * Records policy acceptance in PlayerPrefs, writing the not-accepted marker on first run. Awake
 * caches the stored value. ShowPolicy opens the modal and remembers which menu to reveal.
 * AcceptButtonCliked saves acceptance, closes the modal and turns that menu on.
 */
using UnityEngine;

namespace Game.UI.StartScreen.Policy
{
    public class PolicyAccept : MonoBehaviour
    {
        const string POLICY_KEY = "pp";
        const string POLICY_ACCEPTED = "a";
        const string POLICY_NOT_ACCEPTED = "n";
        string _current;
        public GameObject PolicyModal;
        GameObject _menuToActivate;

        public void Awake()
        {
            if (!PlayerPrefs.HasKey(POLICY_KEY))
            {
                PlayerPrefs.SetString(POLICY_KEY, POLICY_NOT_ACCEPTED);
            }

            _current = PlayerPrefs.GetString(POLICY_KEY);
        }

        public void AcceptButtonCliked()
        {
            PlayerPrefs.SetString(POLICY_KEY, POLICY_ACCEPTED);
            PolicyModal.SetActive(false);

            if (_menuToActivate != null)
            {
                _menuToActivate.SetActive(true);
            }
        }

        public bool IsPolicyAccepted()
        {
            // This reads the value cached in Awake, not PlayerPrefs, so an acceptance made later
            // shows up only after the next Awake.
            return _current == POLICY_ACCEPTED;
        }

        public void ShowPolicy(GameObject menuView)
        {
            _menuToActivate = menuView;
            PolicyModal.SetActive(true);
        }
    }
}
