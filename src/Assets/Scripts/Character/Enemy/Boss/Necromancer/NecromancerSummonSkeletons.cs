/*
 * Summons skeletons in two steps. Activate starts the summon animation, and its event plays the
 * spell sound and spawns melee and archer skeletons on the back and front lines. Counts per line
 * are 4 and 1 by default, 6 and 2 on normal, and 8 and 3 on hard.
 */
using UnityEngine;

public class NecromancerSummonSkeletons : MonoBehaviour
{
    private Animator anim;
    public GameObject skeleton;
    public GameObject archerSkeleton;
    public GameObject backLineSpawnerObject;
    public GameObject frontLineSpawnerObject;
    private ISpawner backLine;
    private ISpawner frontLine;

    private int summonSkeletonsTrigger = Animator.StringToHash("SummonSkeletons");

    private AudioSourceSoundsManager soundsManager;
    public AudioClip spellSound;

    private int _skeletonsCount = 4;
    private int _archersCount = 1;

    private void Awake()
    {
        anim = GetComponent<Animator>();
        backLine = backLineSpawnerObject.GetComponent<ISpawner>();
        frontLine = frontLineSpawnerObject.GetComponent<ISpawner>();
    }

    private void Start()
    {
        soundsManager = ReferenceManager.bossSoundsManager;
        if (GameDifficultiesService.Current == "normal")
        {
            _skeletonsCount = 6;
            _archersCount = 2;
        }

        if (GameDifficultiesService.Current == "hard")
        {
            _skeletonsCount = 8;
            _archersCount = 3;
        }
    }

    public void Activate()
    {
        anim.SetTrigger(summonSkeletonsTrigger);
    }

    public void onSummonSkeletonsAnimationTrigger()
    {
        soundsManager.PlayOneShot(spellSound);
        // Each iteration spawns on both lines, so the totals double: 8 skeletons and 2 archers by
        // default.
        for (var i = 0; i < _skeletonsCount; i++)
        {
            backLine.Spawn(skeleton);
            frontLine.Spawn(skeleton);
        }

        for (var i = 0; i < _archersCount; i++)
        {
            backLine.Spawn(archerSkeleton);
            frontLine.Spawn(archerSkeleton);
        }
    }
}
