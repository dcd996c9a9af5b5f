/*
 * Shows the offer of an interactable object. Render fills in its name, image and accept text,
 * clears earlier results, shows the accept button and opens the modal. AcceptButtonClick hides the
 * button so the offer can be taken once, then rolls and shows the results. LeaveButtonClick closes
 * the modal.
 */
using UnityEngine;
using UnityEngine.UI;

public class EncounterModal : MonoBehaviour
{
    public Text objectNameText;
    public Image objectImage;
    public Text acceptButtonText;
    public GameObject acceptButton;
    public Text rewardText;
    public Text curseText;

    public RewardManager rewardManager;
    public CurseManager curseManager;

    private InteractableObject interactableObject;

    public void Render(InteractableObject obj)
    {
        interactableObject = obj;

        objectNameText.text = obj.objectName;
        objectImage.sprite = obj.image;
        acceptButtonText.text = obj.acceptText;
        // Cleared here so results from a previous object never show on a new one.
        rewardText.text = string.Empty;
        curseText.text = string.Empty;
        acceptButton.SetActive(true);

        gameObject.SetActive(true);
    }

    // Taking the object rolls its reward; only a special object comes without a curse.
    public void AcceptButtonClick()
    {
        acceptButton.SetActive(false);

        rewardText.text = rewardManager.Shuffle().RewardText;
        if (!interactableObject.special) {
            curseText.text = curseManager.Shuffle().CurseText;
        }
    }

    public void LeaveButtonClick()
    {
        gameObject.SetActive(false);
    }
}
