/*
 * Goblin that walks to a coin it is pointed at, picks the coin up, then heads for the level exit;
 * it becomes targetable only once it carries the coin. Update drives both phases through
 * EnemyTarget: reaching the coin swaps the target to the exit point, and reaching the exit counts
 * the coin value as lost. Killing it instead returns the coin value through CoinManager.
 * CheckIfNotBugged first runs 10 s after Start, repeats until cancelled by either ending, and
 * snaps the goblin to the exit's x whenever it strays beyond ±50.
 */
using UnityEngine;

[RequireComponent(typeof(Stats))]
[RequireComponent(typeof(EnemyTarget))]
public class GoldenGoblin : MonoBehaviour, IKillable
{
    private Animator anim;
    private readonly int dieTrigger = Animator.StringToHash("Die");
    private readonly int hasCoinBoolean = Animator.StringToHash("HasCoin");

    private bool hasCoin;
    private int coinValue;

    private Stats stats;
    private EnemyTarget enemyTarget;
    private AudioSourceSoundsManager soundsManager;

    public AudioClip[] pickupSounds;
    public AudioClip[] dieSounds;
    public AudioClip escapeSound;


    private GameObject coinTarget;

    /// <summary>
    /// Set by both endings, so Update does nothing once the goblin has escaped or been killed.
    /// </summary>
    private bool _dead;

    private void Awake()
    {
        anim = GetComponent<Animator>();
        stats = GetComponent<Stats>();
        enemyTarget = GetComponent<EnemyTarget>();

        stats.Health = 1;
        stats.Speed = 150;
        stats.Range = 0.2f;
        stats.isTargetable = false;
    }

    private void Start()
    {
        EnemyManager.IncreaseCount();
        soundsManager = ReferenceManager.enemySoundsManager;

        Invoke("CheckIfNotBugged", 10);
    }


    private void Update()
    {
        if (_dead)
        {
            return;
        }

        if (!hasCoin && enemyTarget.exists)
        {
            enemyTarget.UpdateTargetPosition();

            if (enemyTarget.isReached) // pickup the coin
            {
                soundsManager.PlayOneShot(pickupSounds[Random.Range(0, pickupSounds.Length)]);
                anim.SetBool(hasCoinBoolean, true);
                // The coin value is read before the coin object is destroyed; until this point
                // coinValue is 0.
                coinValue = enemyTarget.target.GetComponent<Coin>().value;
                Destroy(enemyTarget.target);

                stats.isTargetable = true;


                // Assigning target runs EnemyTarget.UpdateLocalVariables, which clears the reached
                // cache and raises OnEnemyTargetUpdated, so GoToTarget starts walking toward the
                // exit.
                enemyTarget.target = ReferenceManager.enemyExitPoint;

                hasCoin = true;
            }
        }

        if (hasCoin)
        {
            // isTargetable also acts as a guard here: it is cleared on escape, so this block runs
            // only once.
            if (enemyTarget.exists && enemyTarget.isReached && stats.isTargetable)
            {
                _dead = true;
                stats.isTargetable = false;
                soundsManager.PlayOneShot(escapeSound);
                EnemyManager.DecreaseCount();
                CoinManager.ChangeLostCoinsCount(coinValue);
                gameObject.layer = 19;

                Destroy(gameObject, 1f);

                CancelInvoke("CheckIfNotBugged");
            }
        }
    }

    public void Kill(GameObject killer)
    {
        _dead = true;
        soundsManager.PlayOneShot(dieSounds[Random.Range(0, dieSounds.Length)]);
        anim.SetTrigger(dieTrigger);
        EnemyManager.DecreaseCount();
        CoinManager.IncreaseCount(coinValue);
        gameObject.layer = 19;
        Destroy(gameObject, 3f);

        CancelInvoke("CheckIfNotBugged");
    }

    public void SetCoinTarget(GameObject go)
    {
        coinTarget = go;
        // GoToCoin assigns the stored coin after 0.5 s; a second call within that time replaces
        // coinTarget, and both pending invokes then assign the latest coin.
        Invoke("GoToCoin", 0.5f);
    }

    private void GoToCoin()
    {
        enemyTarget.target = coinTarget;
    }


    
    /*
        Sometimes some enemies get stuck and can't get to the exit,
        so this method is used to ensure that if the enemy is too far away,
        he is moved to the position of the exit.
    */
    private void CheckIfNotBugged()
    {
        if (stats.isDead) return;

        if (transform.position.x > 50f || transform.position.x < -50f)
        {
            float exitPos = ReferenceManager.enemyExitPoint.transform.position.x;

            transform.position = new Vector3(exitPos, transform.position.y, transform.position.z);
        }

        // Reschedules itself every 3 s; it stops only when stats.isDead is true or CancelInvoke is
        // called.
        Invoke("CheckIfNotBugged", 3f);
    }
}
