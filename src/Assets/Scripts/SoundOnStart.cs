/*
 * Plays its clip once when the object starts, using the boss, explosions or enemy sound manager.
 * forBoss is checked first, so it wins when both flags are set.
 */
using UnityEngine;

public class SoundOnStart : MonoBehaviour
{

    public bool forBoss;

    public bool forExplosive;

    public AudioClip soundOnStart;

    private void Start()
    {
        if (forBoss)
        {
            ReferenceManager.bossSoundsManager.PlayOneShot(soundOnStart);
        } else if (forExplosive)
        {
            ReferenceManager.explosionsSoundsManager.PlayOneShot(soundOnStart);
        }
        else
        {
            ReferenceManager.enemySoundsManager.PlayOneShot(soundOnStart);
        }
    }
}
