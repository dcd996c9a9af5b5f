/*
 * Starts a boss level from the start screen in two steps. Each Open…Modal method sets the modal
 * title and stores the name of the matching private Start…Level method. StartNormalGame blocks
 * clicks, runs the stored method by name and closes the modal. The start method fires the
 * character's "Start" trigger, tells GameLevelSelector which level to use, and schedules LoadLevel
 * after that character's animation length.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartingScreenNormalGameSelector : MonoBehaviour {

    public GameLevelSelector GameLevelSelector;
    public GameObject NormalGameModal;
    public Text Title;
    public LoadOnClick LoadOnClick;
    public Animator NecromancerAnimator, ZombieLordAnimator, WildZombieHoundAnimator, ArmoredSkeletonAnimator, SkeletonKingAnimator;
    public GameObject ClicksBlockingObject;

    /// <summary>
    /// This string must exactly match a method name on this class, because Invoke finds methods by
    /// name. Renaming a Start…Level method without updating its string breaks that lookup.
    /// </summary>
    private string _startingMethod;

    /// <summary>
    /// These are delays in seconds before the scene loads, one per character. For example, Armored
    /// Skeleton waits 0.6 s and Skeleton King waits 2.2 s.
    /// </summary>
    private readonly float _necromancerAnimationDuration = 1.7f;
    private readonly float _zombieLordAnimationDuration = 1.9f;
    private readonly float _wildZombieHoundAnimationDuration = 2.1f;
    private readonly float _armoredSkeletonAnimationDuration = .6f;
    private readonly float _skeletonKingAnimationDuration = 2.2f;

    /// <summary>
    /// The trigger hash is computed once and passed to SetTrigger(int) instead of the string.
    /// </summary>
    private int _startTrigger = Animator.StringToHash("Start");

    public void OpenNecromancerModal()
    {
        Title.text = "Necromancer";
        NormalGameModal.SetActive(true);

        _startingMethod = "StartNecromancerLevel";
    }

    private void StartNecromancerLevel()
    {
        NecromancerAnimator.SetTrigger(_startTrigger);
        GameLevelSelector.setNecromancerLevel();
        Invoke("LoadLevel", _necromancerAnimationDuration);
    }

    public void OpenZombieLordModal()
    {
        Title.text = "Zombie Lord";
        NormalGameModal.SetActive(true);

        _startingMethod = "StartZombieLordLevel";
    }

    private void StartZombieLordLevel()
    {
        ZombieLordAnimator.SetTrigger(_startTrigger);
        GameLevelSelector.setZombieLordLevel();
        Invoke("LoadLevel", _zombieLordAnimationDuration);
    }

    public void OpenWildZombieHoundModal()
    {
        Title.text = "Wild Zombie Hound";
        NormalGameModal.SetActive(true);

        _startingMethod = "StartWildZombieHoundLevel";
    }

    private void StartWildZombieHoundLevel()
    {
        WildZombieHoundAnimator.SetTrigger(_startTrigger);
        GameLevelSelector.setWildZombieHoundLevel();
        Invoke("LoadLevel", _wildZombieHoundAnimationDuration);
    }

    public void OpenArmoredSkeletonModal()
    {
        Title.text = "Armored Skeleton";
        NormalGameModal.SetActive(true);

        _startingMethod = "StartArmoredSkeletonLevel";
    }

    private void StartArmoredSkeletonLevel()
    {
        ArmoredSkeletonAnimator.SetTrigger(_startTrigger);
        GameLevelSelector.setArmoredSkeletonLevel();
        Invoke("LoadLevel", _armoredSkeletonAnimationDuration);
    }

    public void OpenSkeletonKingModal()
    {
        Title.text = "Skeleton King";
        NormalGameModal.SetActive(true);

        _startingMethod = "StartSkeletonKingLevel";
    }

    private void StartSkeletonKingLevel()
    {
        SkeletonKingAnimator.SetTrigger(_startTrigger);
        GameLevelSelector.setSkeletonKingLevel();
        Invoke("LoadLevel", _skeletonKingAnimationDuration);
    }

    public void StartNormalGame()
    {
        // The click blocker is turned on here and never turned off by this class, which keeps it
        // up until the scene changes.
        ClicksBlockingObject.SetActive(true);
        // Invoke calls by name, so it can reach the private Start…Level methods.
        Invoke(_startingMethod, 0f);
        NormalGameModal.SetActive(false);
    }

    private void LoadLevel()
    {
        // Scene index 1 is loaded for every character. The GameLevelSelector call made earlier
        // decides which level it plays.
        LoadOnClick.LoadSceneAsync(1);
    }
}
