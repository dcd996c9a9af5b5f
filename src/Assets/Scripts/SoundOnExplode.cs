/*
 * Plays its clip through the explosions sound manager each time Explode is called.
 */
using UnityEngine;

public class SoundOnExplode : MonoBehaviour, IExplodable
{

    public AudioClip soundOnExplode;
    private AudioSourceSoundsManager soundsManager;

    private void Start()
    {
        soundsManager = ReferenceManager.explosionsSoundsManager;
    }

    public void Explode()
    {
        soundsManager.PlayOneShot(soundOnExplode);
    }
}
