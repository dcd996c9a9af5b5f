/*
 * Melee skeleton with a randomly chosen look: Start picks an animation index, and variants above 2
 * get 90 health instead of 30. If isDeadAtStart is set, it begins marked dead, plays the revive
 * trigger after 0.1 to 1 s and becomes alive 0.7 s later. Kill sets the Dead flag and trigger,
 * unregisters the skeleton and destroys the object after 1 to 5 s; Attack only fires the animation
 * trigger.
 */
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class Skeleton : MonoBehaviour, IAttackable, IKillable {
    private Animator anim;
    private readonly int dieTrigger = Animator.StringToHash("Die");
    private readonly int deadBoolean = Animator.StringToHash("Dead");
    private readonly int reviveTrigger = Animator.StringToHash("Revive");
    private readonly int attackTrigger = Animator.StringToHash("Attack");
    private readonly int animationIndex = Animator.StringToHash("AnimationIndex");

    private Stats stats;

    public bool isDeadAtStart = false;

    private void Awake()
    {
        stats = GetComponent<Stats>();
        stats.EnsureHealthMultiplier();
        anim = GetComponent<Animator>();
        stats.Health = 30;
        stats.Speed = 100;
        stats.Damage = 1;
        stats.Range = 0.6f;
        stats.AttackRate = 1f;
    }

    private void Start()
    {
        EnemyManager.IncreaseCount();

        int random = Random.Range(0, 5);
        random = Random.Range(0, 2);
        float skin = 0.2f;
        
        // When RandomChance.isSuccess(0.2f) returns true, the index becomes 3 or 4. Otherwise it
        // stays 0 or 1, because integer Random.Range excludes its upper bound.
        if (RandomChance.isSuccess(skin))
        {
            random = Random.Range(3, 5);
        }

        if (random > 2)
        {
            stats.Health = 90;
        }

        anim.SetInteger(animationIndex, random);

        if (isDeadAtStart)
        {
            stats.isDead = true;
            anim.SetBool(deadBoolean, stats.isDead);

            Invoke("Spawn", Random.Range(0.1f, 1));
        }
    }

    public void Spawned() {
        stats.isDead = false;
        anim.SetBool(deadBoolean, stats.isDead);
    }

    private void Spawn() {
        anim.SetTrigger(reviveTrigger);
        
        Invoke("Spawned", 0.7f);
    }

    public void Kill(GameObject killer) {
        anim.SetBool(deadBoolean, true);
        anim.SetTrigger(dieTrigger);
        EnemyManager.DecreaseCount();
        gameObject.layer = 19;
        Destroy(gameObject, Random.Range(1f, 5f));
    }

    public void Attack() {
        anim.SetTrigger(attackTrigger);
    }
}
