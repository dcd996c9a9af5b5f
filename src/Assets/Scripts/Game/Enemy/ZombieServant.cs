/*
 * Runs a basic melee enemy that spawns after a short random delay and dies without any revival.
 * Awake sets its Stats and marks it dead. Start schedules Spawn within 0.1 to 0.3 s; Spawn plays
 * the spawn trigger and a random spawn sound, then schedules Spawned 2.2 s later to clear isDead.
 * Kill lowers the enemy count and destroys the object after one to two seconds.
 */
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class ZombieServant : MonoBehaviour, IAttackable, IKillable
{
    private Animator anim;
    private Stats stats;
    private AudioSourceSoundsManager soundsManager;

    public AudioClip[] spawnSounds;

    private int dieTrigger = Animator.StringToHash("Die");
    private int spawnTrigger = Animator.StringToHash("Spawn");
    private int attackTrigger = Animator.StringToHash("Attack");

    private void Awake()
    {
        stats = GetComponent<Stats>();
        stats.EnsureHealthMultiplier();
        anim = GetComponent<Animator>();

        stats.Health = 150;
        stats.Speed = 60;
        stats.Damage = 1;
        stats.Range = 0.45f;
        stats.AttackRate = 1.0f;
        stats.isDead = true;
    }

    private void Start()
    {
        EnemyManager.IncreaseCount();
        soundsManager = ReferenceManager.enemySoundsManager;
        Invoke("Spawn", Random.Range(0.1f, 0.3f));
    }

    #region ICasting
    public void Spawned()
    {
        stats.isDead = false;
    }

    private void Spawn()
    {
        anim.SetTrigger(spawnTrigger);
        soundsManager.PlayOneShot(spawnSounds[Random.Range(0, spawnSounds.Length)]);
        Invoke("Spawned", 2.2f);
    }

    public void Kill(GameObject killer)
    {
        anim.SetTrigger(dieTrigger);
        EnemyManager.DecreaseCount();
        gameObject.layer = 19;
        Destroy(gameObject, Random.Range(1f, 2f));
    }

    public void Attack()
    {
        anim.SetTrigger(attackTrigger);
    }
    #endregion
}
