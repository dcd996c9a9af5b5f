/*
 * Deactivates the assigned objectToHide whenever Hide is called.
 */
using UnityEngine;

public class HideOnClick : MonoBehaviour {
    public GameObject objectToHide;
	
    public void Hide()
    {
        objectToHide.SetActive(false);
    }
}
