/*
 * Melee enemy that registers with EnemyManager on Start and overwrites its Stats with fixed
 * values. When killed, it fires its death trigger, unregisters itself and destroys its object
 * after a random delay; Attack only fires the animation trigger.
 */
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class FireElement : MonoBehaviour, IAttackable, IKillable
{
    private Animator anim;
    private readonly int dieTrigger = Animator.StringToHash("Die");
    private readonly int attackTrigger = Animator.StringToHash("Attack");

    private Stats stats;


    private void Awake()
    {
        stats = GetComponent<Stats>();
        stats.EnsureHealthMultiplier();
        anim = GetComponent<Animator>();
    }

    private void Start()
    {
        EnemyManager.IncreaseCount();

        stats.Health = 450;
        stats.Speed = 150;
        stats.Damage = 2;
        stats.Range = 0.6f;
        stats.AttackRate = 1f;
    }


    public void Kill(GameObject killer)
    {
        anim.SetTrigger(dieTrigger);
        EnemyManager.DecreaseCount();

        gameObject.layer = 19;

        // Random.Range with a float argument gives a delay between 1 and 1.5 seconds, so the
        // object stays in the scene that long after the Die trigger.
        Destroy(gameObject, Random.Range(1, 1.5f));
    }

    public void Attack()
    {
        anim.SetTrigger(attackTrigger);
    }
}
