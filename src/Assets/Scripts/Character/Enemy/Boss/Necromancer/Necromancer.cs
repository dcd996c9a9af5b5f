/*
 * Sets the necromancer boss's base stats and handles its death. It starts flagged as dead until
 * the animation event onSpawnAnimationEnd clears the flag, and Start adds health and attack rate
 * for the harder difficulties. Kill plays the death animation, lowers the enemy count, awards 500
 * coins and destroys the object 3 to 5 s later.
 */
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class Necromancer : MonoBehaviour, IKillable
{
    private Stats stats;
    private Animator anim;

    private int dieTrigger = Animator.StringToHash("Die");
    private int deadBoolean = Animator.StringToHash("Dead");

    private void Awake()
    {
        stats = GetComponent<Stats>();
        stats.EnsureHealthMultiplier();
        anim = GetComponent<Animator>();
        stats.Health = 15000;
        stats.Speed = 100;
        stats.Damage = 1;
        stats.Range = 20;
        stats.AttackRate = 0.3f;
        stats.Accuracy = 1;
        // Cleared by onSpawnAnimationEnd; while it is set, NecromancerDrain.ConsumeProjectile
        // grants no healing.
        stats.isDead = true;
        stats.Boss = true;
    }

    private void Start()
    {
        EnemyManager.IncreaseCount();
        if (GameDifficultiesService.Current == "normal")
        {
            // Adds to the health left by Awake: 2500 more on normal and 5000 more on hard.
            stats._Health += 2500;
            stats.AttackRate = 0.4f;
        }
            
        if (GameDifficultiesService.Current == "hard")
        {
            stats._Health += 5000;
            stats.AttackRate = 0.5f;
        }
            
    }

    private void Update()
    {
        stats.isCasting = anim.GetCurrentAnimatorStateInfo(0).IsTag("Casting");
    }

    /// <summary>
    /// Called as an animation event when the spawn animation ends.
    /// </summary>
    public void onSpawnAnimationEnd()
    {
        stats.isDead = false;
    }
    
    public void Kill(GameObject killer)
    {
        anim.SetBool(deadBoolean, true);
        anim.SetTrigger(dieTrigger);
        EnemyManager.DecreaseCount();
        Destroy(gameObject, Random.Range(3f, 5f));
        CoinManager.IncreaseCount(500);
    }
}
