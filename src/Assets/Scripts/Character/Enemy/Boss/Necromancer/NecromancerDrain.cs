/*
 * Life-drain skill. Activate starts the drain animation, and its event onDrainAnimationTrigger
 * opens the drain by showing an interrupt bar sized 1500 and firing one projectile; after that,
 * every second event of the looping animation fires another. Each projectile hits the current
 * target for 1 damage, and consuming one heals the necromancer up to the health recorded in Start.
 * Damage taken while the drain is active fills the bar, and reaching 1500 while casting ends the
 * drain.
 */
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class NecromancerDrain : MonoBehaviour, IHitable, IKillable
{
    private Stats stats;
    private Animator anim;
    private EnemyTarget enemyTarget;
    private BossFightGuiController guiController;

    private int drainTrigger = Animator.StringToHash("Drain");
    private int drainingBoolean = Animator.StringToHash("Draining");

    private int damageTaken;
    private int animationTriggersCount;
    private int maxHealth;
    private bool active;

    private int damageTakeUntilDrainInterrupt = 1500;
    /// <summary>
    /// A projectile fires on every second looping event.
    /// </summary>
    private int animationTriggersUntilCast = 2;

    private AudioSourceSoundsManager soundsManager;
    public AudioClip consumeSound;

    private int _healthOnDrain = 50;

    private void Awake()
    {
        stats = GetComponent<Stats>();
        anim = GetComponent<Animator>();
        enemyTarget = GetComponent<EnemyTarget>();
        guiController = GetComponent<BossFightGuiController>();
    }

    private void Start()
    {
        // Upper limit that ConsumeProjectile heals to.
        maxHealth = stats.Health;
        soundsManager = ReferenceManager.bossSoundsManager;
        if (GameDifficultiesService.Current == "normal")
            _healthOnDrain = 100;
        if (GameDifficultiesService.Current == "hard")
            _healthOnDrain = 200;
    }

    public void Activate()
    {
        anim.SetTrigger(drainTrigger);
    }

    public void onDrainAnimationTrigger()
    {
        damageTaken = 0;
        active = true;
        guiController.ActivateInterruptBar(damageTakeUntilDrainInterrupt);
        anim.SetBool(drainingBoolean, true);
        SummonDrainProjectile();
    }

    public void onDrainingAnimationTrigger()
    {
        animationTriggersCount++;
        // The counter resets only here, so a count left over from one drain carries into the next.
        if (animationTriggersCount == animationTriggersUntilCast)
        {
            animationTriggersCount = 0;
            SummonDrainProjectile();
        }
    }

    private void SummonDrainProjectile()
    {
        // Deals 1 damage to the target, then spawns the projectile at the target's x and at a
        // random y up to 1 unit above it.
        ActivateAction.Hit(enemyTarget.target, 1, gameObject);
        Vector3 drainTargetPosition = enemyTarget.target.transform.position;
        NecromancerDrainProjectile.CreateProjectile(
            new Vector3(drainTargetPosition.x, Random.Range(drainTargetPosition.y, drainTargetPosition.y + 1)),
            gameObject);
    }

    public void ConsumeProjectile()
    {
        soundsManager.PlayOneShot(consumeSound);
        // A dead necromancer gains nothing, but the cap below still applies.
        if (!stats.isDead)
        {
            stats._Health += _healthOnDrain;
        }
        
        // Example: maxHealth 15000, health 14950 and +200 on hard gives 15150, which is clamped
        // back to 15000.
        if (stats.Health > maxHealth)
        {
            stats.Health = maxHealth;
        }
    }

    public void Hit(int damage, GameObject attacker)
    {
        // Outside a drain, hits are ignored entirely, including the bar fill.
        if (!active)
            return;
        damageTaken += damage;
        guiController.FillInterruptBar(damage);
        // Reaching the threshold interrupts the drain only during a cast; otherwise damage keeps
        // accumulating and the bar keeps filling.
        if (stats.isCasting && damageTaken >= damageTakeUntilDrainInterrupt)
        {
            active = false;
            damageTaken = 0;
            // Clearing Draining ends the looping animation, so no further drain events fire.
            anim.SetBool(drainingBoolean, false);
            guiController.DeactivateInterruptBar();
        }
    }

    public void Kill(GameObject killer)
    {
        guiController.DeactivateInterruptBar();
    }
}
