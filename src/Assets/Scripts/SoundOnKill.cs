/*
 * Plays its clip when the object is killed, through the boss or enemy sound manager chosen in
 * Start by forBoss. The killer is ignored.
 */
using UnityEngine;

public class SoundOnKill : MonoBehaviour, IKillable
{

    public bool forBoss;

    public AudioClip soundOnKill;
    private AudioSourceSoundsManager soundsManager;

    private void Start()
    {
        if (forBoss)
        {
            soundsManager = ReferenceManager.bossSoundsManager;
        }
        else
        {
            soundsManager = ReferenceManager.enemySoundsManager;
        }
    }

    public void Kill(GameObject killer)
    {
        soundsManager.PlayOneShot(soundOnKill);
    }
}
