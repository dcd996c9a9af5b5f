/*
 * Runs a slow, tough melee enemy that, while alive, enrages nearby enemies every frame. Awake sets
 * its Stats and marks it dead. Start schedules Spawn after one to three seconds, and Spawned
 * clears isDead about 0.71 s after the spawn trigger. From then on Update calls
 * EnrageSurroundingZombie, which finds each collider on the Enemy layer within a 1.5 unit circle
 * and enrages those that are alive and Enragable.
 */
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class ZombieGiant : MonoBehaviour, IAttackable, IKillable
{
    private Animator anim;
    private Stats stats;
    private RaycastHit2D[] zombies;

    private int dieTrigger = Animator.StringToHash("Die");
    private int spawnTrigger = Animator.StringToHash("Spawn");
    private int attackTrigger = Animator.StringToHash("Attack");

    private float enrageRange = 1.5f;

    private void Awake()
    {
        stats = GetComponent<Stats>();
        stats.EnsureHealthMultiplier();
        anim = GetComponent<Animator>();

        stats.Health = 350;
        stats.Speed = 75;
        stats.Damage = 2;
        stats.Range = 0.65f;
        stats.AttackRate = 0.75f;
        stats.isDead = true;
    }

    private void Start()
    {
        EnemyManager.IncreaseCount();
        Invoke("Spawn", Random.Range(1f, 3f));
    }

    void Update()
    {
        if (!stats.isDead)
        {
            EnrageSurroundingZombie();
        }
    }

    private void EnrageSurroundingZombie() {


      // A circle cast over zero distance only reports colliders already inside the circle, so the
      // direction has no effect.
      zombies = Physics2D.CircleCastAll(transform.position, enrageRange, Vector2.left, 0f,
         1 << LayerMask.NameToLayer("Enemy"));
      foreach(var zombie in zombies)  {
        Stats stats = zombie.transform.gameObject.GetComponent<Stats>();
        // Skips enemies that are dead or not enragable; the scan repeats every frame while the
        // giant lives.
        if(!stats.isDead && stats.Enragable) {
          ActivateAction.Enrage(zombie.transform.gameObject);

        }
      }

   }
    #region ICasting
    public void Spawned()
    {
        stats.isDead = false;
    }

    private void Spawn()
    {
        anim.SetTrigger(spawnTrigger);
        Invoke("Spawned", 0.71428573f);
    }

    public void Kill(GameObject killer)
    {
        anim.SetTrigger(dieTrigger);
        EnemyManager.DecreaseCount();
        gameObject.layer = 19;
        Destroy(gameObject, Random.Range(1f, 5f));
    }

    public void Attack()
    {
        anim.SetTrigger(attackTrigger);
    }
    #endregion
}
