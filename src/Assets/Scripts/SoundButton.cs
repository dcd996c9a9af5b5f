/*
 * Shows either the sound-on or the sound-off button to match SoundManager.IsSoundOn. The state is
 * checked on every enable and again 0.5 seconds after Start. TurnOn and TurnOff swap the visible
 * button before switching the manager.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour
{
    public GameObject soundOnButton;
    public GameObject soundOffButton;

    public SoundManager soundManager;
    
    private void Start()
    {
        Invoke("CheckState", 0.5f);
    }

	private void OnEnable ()
	{
        CheckState();
	}

    public void CheckState()
    {
        soundOnButton.SetActive(soundManager.IsSoundOn);
        soundOffButton.SetActive(!soundManager.IsSoundOn);
    }

    public void TurnOn()
    {
        soundOnButton.SetActive(true);
        soundOffButton.SetActive(false);

        soundManager.TurnOn();
    }

    public void TurnOff()
    {
        soundOffButton.SetActive(true);
        soundOnButton.SetActive(false);
        
        soundManager.TurnOff();
    }

}
