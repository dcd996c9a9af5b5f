/*
 * Publishes scene references as statics. The underscore-prefixed fields are set in the inspector,
 * and Awake copies each one into the matching static so other scripts reach it through the class
 * name. The tutorial does this with bandit3, bandit4 and carriage. The statics are unset until
 * this Awake runs. Because statics outlive a scene, they keep pointing at the last scene's objects
 * until another ReferenceManager's Awake overwrites them.
 */
using UnityEngine;

public class ReferenceManager : MonoBehaviour
{
    public SpawnManager _spawnManager;
    public WaveManager _waveManager;
    public GameObject _zombieLordStage1PositionObject;
    public GameObject _bandit1;
    public GameObject _bandit2;
    public GameObject _bandit3;
    public GameObject _bandit4;
    public StatsGlobalBooster _statsGlobalBooster;
    public StatsGlobalAdditional _statsGlobalAdditional;
    public AudioSourceSoundsManager _gameSoundsManager;
    public AudioSourceSoundsManager _enemySoundsManager;
    public AudioSourceSoundsManager _coinsSoundsManager;
    public AudioSourceSoundsManager _bossSoundsManager;
    public AudioSourceSoundsManager _explosionsSoundsManager;
    public GameObject _carriage;
    public GameObject _enemyExitPoint;
    public ExperienceManager _experienceManager;
    public AdsManager _adsManager;
    public MovementManager _movementManager;
    public GameObject _exitPointForBosses;
    public GameObject _armoredSkeletonShieldDropLocationObject;

    /// <summary>
    /// Each static mirrors the instance field with the same name minus the underscore. Adding a
    /// reference needs both fields plus an assignment in Awake.
    /// </summary>
    public static SpawnManager spawnManager;
    public static WaveManager waveManager;
    public static GameObject zombieLordStage1PositionObject;
    public static GameObject bandit1;
    public static GameObject bandit2;
    public static GameObject bandit3;
    public static GameObject bandit4;
    public static StatsGlobalBooster statsGlobalBooster;
    public static StatsGlobalAdditional statsGlobalAdditional;
    public static AudioSourceSoundsManager gameSoundsManager;
    public static AudioSourceSoundsManager enemySoundsManager;
    public static AudioSourceSoundsManager coinsSoundsManager;
    public static AudioSourceSoundsManager bossSoundsManager;
    public static AudioSourceSoundsManager explosionsSoundsManager;
    public static GameObject carriage;
    public static GameObject enemyExitPoint;
    public static ExperienceManager experienceManager;
    public static AdsManager adsManager;
    public static MovementManager movementManager;
    public static GameObject exitPointForBosses;
    public static GameObject armoredSkeletonShieldDropLocationObject;

    /// <summary>
    /// Runs before Start on objects loaded with the scene, so readers should fetch these in Start
    /// or later. In another script's Awake, the order against this one is not fixed.
    /// </summary>
    void Awake()
    {
        spawnManager = _spawnManager;
        waveManager = _waveManager;
        zombieLordStage1PositionObject = _zombieLordStage1PositionObject;
        bandit1 = _bandit1;
        bandit2 = _bandit2;
        bandit3 = _bandit3;
        bandit4 = _bandit4;
        statsGlobalBooster = _statsGlobalBooster;
        statsGlobalAdditional = _statsGlobalAdditional;
        gameSoundsManager = _gameSoundsManager;
        enemySoundsManager = _enemySoundsManager;
        coinsSoundsManager = _coinsSoundsManager;
        bossSoundsManager = _bossSoundsManager;
        explosionsSoundsManager = _explosionsSoundsManager;
        carriage = _carriage;
        enemyExitPoint = _enemyExitPoint;
        experienceManager = _experienceManager;
        adsManager = _adsManager;
        movementManager = _movementManager;
        exitPointForBosses = _exitPointForBosses;
        armoredSkeletonShieldDropLocationObject = _armoredSkeletonShieldDropLocationObject;
    }
}
