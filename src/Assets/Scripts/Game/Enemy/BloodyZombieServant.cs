/*
 * Drives a summoned zombie that starts out marked dead. After a short random delay it plays its
 * spawn animation and sound, and 2.2 seconds later it becomes live. It counts itself in
 * EnemyManager on Start and uncounts itself once, whether it is killed or consumed. The dead flag
 * guards that single decrement and stops Spawned from reviving a servant killed while it was still
 * rising.
 */
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class BloodyZombieServant : MonoBehaviour, IAttackable, IKillable
{
    private Animator anim;
    private Stats stats;
    private AudioSourceSoundsManager soundsManager;
    private bool dead;

    public AudioClip[] spawnSounds;

    private int dieTrigger = Animator.StringToHash("Die");
    private int spawnTrigger = Animator.StringToHash("Spawn");
    private int attackTrigger = Animator.StringToHash("Attack");

    private void Awake()
    {
        stats = GetComponent<Stats>();
        stats.EnsureHealthMultiplier();
        anim = GetComponent<Animator>();

        stats.Health = 1000;
        stats.Speed = 40;
        stats.Damage = 1;
        stats.Range = 0.45f;
        stats.AttackRate = 1.0f;
        // isDead stays true until Spawned clears it at the end of the spawn sequence.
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
        if (dead) return;
        stats.isDead = false;
    }

    private void Spawn()
    {
        anim.SetTrigger(spawnTrigger);
        soundsManager.PlayOneShot(spawnSounds[Random.Range(0, spawnSounds.Length)]);
        Invoke("Spawned", 2.2f);
    }

    // The Wild Zombie Hound eats the servant and takes its remaining health.
    // A servant killed before that stays as a corpse, which gives nothing.
    public int Consume()
    {
        // A live servant hands over its current health and is uncounted here; a corpse yields 0
        // and is only destroyed, since Kill already uncounted it.
        int health = dead ? 0 : stats.Health;
        if (!dead)
        {
            dead = true;
            stats.isDead = true;
            EnemyManager.DecreaseCount();
        }
        Destroy(gameObject);
        return health;
    }

    public void Kill(GameObject killer)
    {
        if (dead) return;
        dead = true;
        anim.SetTrigger(dieTrigger);
        EnemyManager.DecreaseCount();
        // The corpse moves to layer 19 and stays in the scene until something destroys it.
        gameObject.layer = 19;
    }

    public void Attack()
    {
        anim.SetTrigger(attackTrigger);
    }
    #endregion
}
