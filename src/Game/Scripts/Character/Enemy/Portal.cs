/*
 * Killable portal that keeps one fire element alive while it is open. The opening animation's
 * event sets active. After that, Update spawns a new fire element through the spawn point's
 * ISpawner whenever none exists or the last one's Stats report it dead. Kill stops spawning and
 * plays the close animation, whose end event moves the portal far away and destroys it.
 */
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class Portal : MonoBehaviour, IKillable
{
    private Animator anim;

    private Stats stats;

    private bool active;

    public GameObject fireElement;
    public GameObject spawnPoint;
    private ISpawner fireElementSpawnPoint;
    private GameObject spawnedFireElement;
    private Stats spawnedFireElementStats;

    private readonly int closeTrigger = Animator.StringToHash("close");
    
    private void Awake()
    {
        stats = GetComponent<Stats>();
        stats.EnsureHealthMultiplier();
        anim = GetComponent<Animator>();
        stats.Health = 500;
    }

    private void Start()
    {
        EnemyManager.IncreaseCount();

        fireElementSpawnPoint = spawnPoint.GetComponent<ISpawner>();
        
        // Raises _Health by 500 on normal and by 1000 on hard; any other difficulty string leaves
        // it unchanged.
        if (GameDifficultiesService.Current == "normal") stats._Health += 500;
        if (GameDifficultiesService.Current == "hard") stats._Health += 1000;
    }

    private void Update()
    {   
        if (active)
        {
            // A destroyed fire element compares equal to null in Unity, so either check replaces
            // it.
            if (spawnedFireElement == null) SpawnFireElement();
            else if (spawnedFireElementStats.isDead) SpawnFireElement();
        }
    }

    private void SpawnFireElement()
    {
        spawnedFireElement = fireElementSpawnPoint.Spawn(fireElement);
        spawnedFireElementStats = spawnedFireElement.GetComponent<Stats>();
    }

    public void Kill(GameObject killer)
    {
        active = false;
        anim.SetTrigger(closeTrigger); 
        EnemyManager.DecreaseCount();
    }

    // Called by the portal when he reaches the end of his closing animation.
    public void onCloseAnimationTrigger()
    {
        transform.position = new Vector3(0, 0, -1000);
        gameObject.layer = 19;
        Destroy(gameObject, 1f);
    }

    // Called by the portal when he reaches the end of his opening animation.
    public void onOpenAnimationTrigger()
    {
        active = true;
    }
}
