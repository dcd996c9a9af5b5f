/*
 * Goblin king that walks to a crown, picks it up and then stays put, becoming targetable 4 seconds
 * later. Its Start is a coroutine. It waits frame by frame until EnemyTarget has a target, which
 * GoToCrown assigns 0.5 s after SetCrownTarget. It then polls each frame until that target is
 * reached, flips and repositions the sprite, records the crown's value and drops the target.
 * Killing it plays a death sound and trigger, unregisters it from EnemyManager and adds the crown
 * value through CoinManager.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Stats))]
[RequireComponent(typeof(EnemyTarget))]
public class GoldenGoblinKing : MonoBehaviour, IKillable
{
    private Animator anim;
    private readonly int dieTrigger = Animator.StringToHash("Die");
    private readonly int tryBoolean = Animator.StringToHash("Try");
    private bool hasCrown;
    private int coinValue;

    private Stats stats;
    private EnemyTarget enemyTarget;
    private AudioSourceSoundsManager soundsManager;

    public AudioClip[] pickupSounds;
    public AudioClip[] dieSounds;
    private GameObject crownTarget;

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

    private IEnumerator Start()
    {
        EnemyManager.IncreaseCount();
        soundsManager = ReferenceManager.enemySoundsManager;

        // The pickup loop below also requires a target to exist, so without this wait it would
        // exit at once.
        while (!enemyTarget.exists)
        {
            yield return new WaitForEndOfFrame();
        }

        while (!hasCrown && enemyTarget.exists)
        {
            enemyTarget.UpdateTargetPosition();

            if (enemyTarget.isReached) // pickup the crown
            {
                soundsManager.PlayOneShot(pickupSounds[Random.Range(0, pickupSounds.Length)]);

                // Flip sprite
                transform.localScale = new Vector2(
                    -transform.localScale.x,
                    transform.localScale.y
                );
                transform.position = new Vector3(
                    transform.position.x,
                    -0.358f,
                    transform.position.z
                ); // lil adjust for the sprite

                anim.SetBool(tryBoolean, true);
                coinValue = enemyTarget.target.GetComponent<Crown>().value;
                Destroy(enemyTarget.target);

                // Remove clears the target and raises OnEnemyTargetUpdated, which makes GoToTarget
                // stop moving.
                enemyTarget.Remove();

                hasCrown = true;
            }

            yield return new WaitForEndOfFrame();
        }

        // Also reached if the crown disappears before pickup, because a destroyed object compares
        // equal to null, so the king becomes targetable either way.
        yield return new WaitForSeconds(4);
        stats.isTargetable = true;
    }

    public void Kill(GameObject killer)
    {
        soundsManager.PlayOneShot(dieSounds[Random.Range(0, dieSounds.Length)]);
        anim.SetTrigger(dieTrigger);
        EnemyManager.DecreaseCount();
        CoinManager.IncreaseCount(coinValue);
        gameObject.layer = 19;
        Destroy(gameObject, 5f);
    }

    public void SetCrownTarget(GameObject go)
    {
        crownTarget = go;
        Invoke("GoToCrown", 0.5f);
    }

    private void GoToCrown()
    {
        enemyTarget.target = crownTarget;
    }
}
