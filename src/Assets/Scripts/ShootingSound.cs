/*
 * Plays the Stats attack clip on each shot at a random volume between 0.5 and 1.0, and stays
 * silent when no clip is set.
 */
using UnityEngine;

[RequireComponent(typeof (AudioSource))]
public class ShootingSound : MonoBehaviour, IShootable
{

    private Stats stats;
    private AudioSource audioSource;

    private float volLowRange = .5f;
    private float volHighRange = 1.0f;

    void Awake()
    {
        stats = GetComponent<Stats>();
        audioSource = GetComponent<AudioSource>();
    }

    public void Shoot(Vector3 targetPosition)
    {
        if (stats.AttackSound != null)
        {
            audioSource.PlayOneShot(stats.AttackSound, Random.Range(volLowRange, volHighRange));
        }
    }
}
