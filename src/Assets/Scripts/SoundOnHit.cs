/*
 * Plays its clip on every hit through the boss or enemy sound manager. The choice is made in
 * Awake, so it is ready before any Start runs. Damage and attacker are ignored.
 */
using UnityEngine;

public class SoundOnHit : MonoBehaviour, IHitable
{

    public bool forBoss;

    public AudioClip soundOnHit;
    private AudioSourceSoundsManager soundsManager;

    private void Awake()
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

    public void Hit(int damage, GameObject attacker)
    {
        soundsManager.PlayOneShot(soundOnHit);
    }
}
