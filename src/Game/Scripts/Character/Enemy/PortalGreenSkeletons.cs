/*
 * Portal that keeps green skeletons coming while it is open. Opening starts a coroutine that,
 * every 0.3 s, spawns one skeleton at a random one of three spawn points while SkeletonsToSpawn is
 * positive. Each spawned skeleton gets a reference back to this portal through its communicator
 * component, and each death it reports adds one to the count while the portal is active. Kill
 * stops the refills and plays the close animation; the close event moves the portal away, destroys
 * it and stops the coroutine.
 */
using System.Collections;
using Character.Enemy;
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class PortalGreenSkeletons : MonoBehaviour, IKillable
{
    private PortalGreenSkeletons _portalGreenSkeletons;
    private Stats _stats;
    private Animator _anim;
    private readonly int _closeTrigger = Animator.StringToHash("close");

    private bool _active;

    public GameObject GreenSkeletonPrefab;
    public GameObject SpawnPointBack;
    public GameObject SpawnPointMiddle;
    public GameObject SpawnPointFront;
    private readonly ISpawner[] _pointSpawners = new ISpawner[3];
    
    public int SkeletonsToSpawn = 5;
    private float _eachSpawnDelay = 0.3f;
    private IEnumerator _spawnCoroutine;

    private ISpawner RandomPointSpawner
    {
        get
        {
            // Random.Range with int arguments excludes the upper bound, so the index is 0, 1 or 2.
            return _pointSpawners[UnityEngine.Random.Range(0, _pointSpawners.Length)];
        }
    }

    private void Awake()
    {
        // With one such component on the object, this is the portal itself.
        _portalGreenSkeletons = GetComponent<PortalGreenSkeletons>();
        
        _stats = GetComponent<Stats>();
        _stats.EnsureHealthMultiplier();
        _anim = GetComponent<Animator>();
        _stats.Health = 500;
    }

    private void Start()
    {
        EnemyManager.IncreaseCount();

        _pointSpawners[0] = SpawnPointBack.GetComponent<ISpawner>();
        _pointSpawners[1] = SpawnPointMiddle.GetComponent<ISpawner>();
        _pointSpawners[2] = SpawnPointFront.GetComponent<ISpawner>();
        
        if (GameDifficultiesService.Current == "normal") _stats._Health += 500;
        if (GameDifficultiesService.Current == "hard") _stats._Health += 1000;
    }

    public void GreenSkeletonDied()
    {
        if (!_active) return;
        // Refills one slot per death: starting from 5, each reported death queues one replacement
        // for the coroutine to spawn.
        SkeletonsToSpawn++;
    }

    private IEnumerator SpawnGreenSkeletons()
    {
        while (true)
        {
            if (SkeletonsToSpawn > 0)
            {
                SpawnGreenSkeleton();
                SkeletonsToSpawn--;
            }

            // The count is checked every 0.3 s, so five queued skeletons appear at 0, 0.3, 0.6,
            // 0.9 and 1.2 s.
            yield return new WaitForSeconds(_eachSpawnDelay);
        }
    }

    private void SpawnGreenSkeleton()
    {
        RandomPointSpawner
            .Spawn(GreenSkeletonPrefab)
            .GetComponent<PortalAndGreenSkeletonCommunicator>()
            .PortalGreenSkeletons = _portalGreenSkeletons;
    }

    public void Kill(GameObject killer)
    {
        _active = false;
        _anim.SetTrigger(_closeTrigger);
        EnemyManager.DecreaseCount();
    }

    // Called by the portal when he reaches the end of his closing animation.
    public void onCloseAnimationTrigger()
    {
        transform.position = new Vector3(0, 0, -1000);
        gameObject.layer = 19;
        Destroy(gameObject, 1f);
        StopCoroutine(_spawnCoroutine);
    }

    // Called by the portal when he reaches the end of his opening animation.
    public void onOpenAnimationTrigger()
    {
        _active = true;
        _spawnCoroutine = SpawnGreenSkeletons();
        StartCoroutine(_spawnCoroutine);
    }
}
