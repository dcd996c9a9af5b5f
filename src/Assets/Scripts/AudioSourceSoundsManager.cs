using UnityEngine;

// Sound on/off is applied to every AudioSource by SoundManager through AudioListener.volume.
[RequireComponent(typeof (AudioSource))]
public class AudioSourceSoundsManager : MonoBehaviour
{
    private AudioSource audioSource;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void PlayOneShot(AudioClip clip)
    {
        audioSource.PlayOneShot(clip);
    }
}
