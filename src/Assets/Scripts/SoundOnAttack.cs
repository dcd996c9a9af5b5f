/*
 * Plays one clip on each attack through the boss or enemy sound manager. The manager is chosen
 * once in Start according to forBoss, so Attack needs Start to have run.
 */
using UnityEngine;

public class SoundOnAttack : MonoBehaviour, IAttackable
{

    public bool forBoss;

    public AudioClip soundOnAttack;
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

    public void Attack()
    {
        soundsManager.PlayOneShot(soundOnAttack);
    }
}
