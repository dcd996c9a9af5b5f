/*
 * Runs a slow melee zombie that spawns, can be enraged to move faster, is stunned when hit, and
 * may rise once more after dying. Awake sets base Stats and the Dead animator flag; Start
 * schedules Spawn, and Spawned two seconds after that clears both. Hit applies no damage itself:
 * it only enrages, animates and stuns. Kill rolls Survived: on success it plays a temporary death
 * and schedules Revive, which in turn schedules Revived; otherwise the zombie dies for good.
 */
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class Zombie : MonoBehaviour, IAttackable, IEnragable, IHitable, IKillable
{
    private Animator anim;
    private Stats stats;
    private AudioSourceSoundsManager soundsManager;

    public AudioClip[] spawnSounds;
    public AudioClip[] agroSounds;
    public AudioClip dieSound;
    public AudioClip tempDieSound;

    private int dieTrigger = Animator.StringToHash("Die");
    private int deadBoolean = Animator.StringToHash("Dead");
    private int tempDieTrigger = Animator.StringToHash("TempDie");
    private int agroBoolean = Animator.StringToHash("Agro");
    private int hitTrigger = Animator.StringToHash("Hit");
    private int spawnTrigger = Animator.StringToHash("Spawn");
    private int reviveTrigger = Animator.StringToHash("Revive");
    private int attackTrigger = Animator.StringToHash("Attack");

    /// <summary>
    /// Chance, from 0 to 1, that Kill leads to a revival instead of a final death.
    /// </summary>
    private float reviveChance = 0.15f;
    private int healthAfterRevive = 50;
    private float speedIncreaseAfterRevive = 20;
    private float stunDurationOnHit = 0.3f;

    /// <summary>
    /// Draws a new random number on every read, so each use is an independent roll that comes out
    /// true about 15% of the time.
    /// </summary>
    private bool Survived
    {
        get
        {
            return Random.Range(0f, 1f) <= reviveChance;
        }
    }
    private void Awake()
    {
        stats = GetComponent<Stats>();
        stats.EnsureHealthMultiplier();
        anim = GetComponent<Animator>();

        stats.Health = 100;
        stats.Speed = 25;
        stats.Damage = 1;
        stats.Range = 0.45f;
        stats.AttackRate = 1.0f;

        stats.isDead = true;
        stats.Enragable = true;
        anim.SetBool(deadBoolean, true);
    }

    private void Start()
    {
        EnemyManager.IncreaseCount();
        soundsManager = ReferenceManager.enemySoundsManager;
        Invoke("Spawn", Random.Range(0.1f, 1f));
    }

    #region ICasting
    public void Spawned()
    {
        stats.isDead = false;
        anim.SetBool(deadBoolean, stats.isDead);
    }

    private void Spawn()
    {
        anim.SetTrigger(spawnTrigger);
        soundsManager.PlayOneShot(spawnSounds[Random.Range(0, spawnSounds.Length)]);
        Invoke("Spawned", 2f);
    }

    /// <summary>
    /// Clears isDead, adds 20 speed and sets health to 50 rather than restoring it; for example, an
    /// enraged zombie at 62.5 speed comes back at 82.5.
    /// </summary>
    public void Revived()
    {
        stats.isDead = false;
        anim.SetBool(deadBoolean, stats.isDead);
        stats.Speed += speedIncreaseAfterRevive;
        stats.Health = healthAfterRevive;
    }

    private void Revive()
    {
        anim.SetTrigger(reviveTrigger);
        Invoke("Revived", 0.4f);
    }

    public void Enrage()
    {
        // The Agro animator flag lets this body run at most once, so speed is multiplied by 2.5
        // only once, for example from 25 to 62.5; clearing Enragable also stops Hit from calling
        // it again.
        if (!anim.GetBool(agroBoolean))
        {
            soundsManager.PlayOneShot(agroSounds[Random.Range(0, agroSounds.Length)]);
            stats.Enragable = false;
            anim.SetBool(agroBoolean, true);
            stats.Speed *= 2.5f;
        }
    }

    public void Hit(int damage, GameObject attacker)
    {
        if (stats.Enragable)
        {
            Enrage();
        }
        anim.SetTrigger(hitTrigger);
        ActivateAction.Stun(gameObject, stunDurationOnHit);
    }

    public void Kill(GameObject killer)
    {
        anim.SetBool(deadBoolean, true);
        // Clears any pending Hit trigger so it does not play over the death animation.
        anim.ResetTrigger(hitTrigger);
        // Survived is read once here; on the revive branch the enemy count is left unchanged,
        // since the zombie is still in play.
        if (Survived)
        {
            soundsManager.PlayOneShot(tempDieSound);
            anim.SetTrigger(tempDieTrigger);
            Invoke("Revive", 2f);
        }
        else
        {
            soundsManager.PlayOneShot(dieSound);
            anim.SetTrigger(dieTrigger);
            EnemyManager.DecreaseCount();
            gameObject.layer = 19;
            Destroy(gameObject, Random.Range(1f, 5f));
        }
    }

    public void Attack()
    {
        anim.SetTrigger(attackTrigger);
    }
    #endregion
}
