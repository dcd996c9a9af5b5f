/*
 * Sets up the start-screen zombie lord. Awake caches its Stats and EnemyTarget, and Start gives it
 * fixed speed, damage and range and aims it at endPosition.
 */
using UnityEngine;

public class ZombieLordStartingScreenMove : MonoBehaviour {

    public GameObject endPosition;
    private Stats stats;
    private EnemyTarget enemyTarget;

    private void Awake()
    {
        stats = gameObject.GetComponent<Stats>();
        enemyTarget = gameObject.GetComponent<EnemyTarget>();
    }

    void Start () {
        stats.Speed = 50f;
        stats.Damage = 1;
        stats.Range = 1f;
        enemyTarget.target = endPosition;
    }
}
