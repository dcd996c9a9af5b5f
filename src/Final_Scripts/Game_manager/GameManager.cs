/*
 * Starts the mode that matches the selected level type, watches for the run's coins reaching zero,
 * and reports the end of a game to analytics. Each scene load resets the shared coin and enemy
 * counters and the extra stats, and marks the game as not started. Start then hands off to the
 * normal, tutorial, practice or endless manager and marks the game as started. Update shows the
 * game-over menu once per run, after first notifying the normal or endless manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public NormalGameManager normalGameManager;
    public TutorialGameManager tutorialGameManager;
    public PracticeGameManager practiceGameManager;
    public EndlessGameManager endlessGameManager;
    public GameObject gameOverMenu;
    /// <summary>
    /// Stops Update from handling the same game over again on later frames.
    /// </summary>
    bool gameOverMenuShowed = false;
    bool gameIsStarted = false;
    bool normalGame = false;
    bool endlessGame = false;

    /// <summary>
    /// Reaching zero coins after the start means game over; this stays false until StartGame sets
    /// gameIsStarted.
    /// </summary>
    private bool IsGameOver
    {
        get
        {
            return gameIsStarted && !(CoinManager.getCoinCount > 0);
        }
    }

    private void Awake()
    {
        SceneManager.sceneLoaded += SceneLoaded;
    }

    private void SceneLoaded(Scene scene, LoadSceneMode m)
    {
        ResetLevel();
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= SceneLoaded;
    }

    private void ResetLevel()
    {
        CoinManager.ResetCount();
        EnemyManager.ResetCount();
        EnemyManager.ResetTotalCount();
        ReferenceManager.statsGlobalAdditional.ResetAdditionalStats();

        gameOverMenuShowed = false;
        // Clearing gameIsStarted keeps Update from treating the reset coin count of zero as a game
        // over.
        gameIsStarted = false;
    }

    void Start()
    {
        StartGame();
    }

    void StartGame()
    {
        switch (GameLevelManager.getLevelType())
        {
            case GameLevelManager.NECROMANCER_LEVEL:
            case GameLevelManager.ZOMBIE_LORD_LEVEL:
            case GameLevelManager.WILD_ZOMBIE_HOUND_LEVEL:
            case GameLevelManager.ARMORED_SKELETON_LEVEL:
            case GameLevelManager.SKELETON_KING_LEVEL:
                normalGameManager.StartGame();
                // Remembered so Update knows which manager to notify on game over; tutorial and
                // practice runs get no GameOver call.
                normalGame = true;
                break;
            case GameLevelManager.TUTORIAL_BASICS:
            case GameLevelManager.TUTORIAL_SKILLS:
            case GameLevelManager.TUTORIAL_ENCOUNTERS:
            case GameLevelManager.TUTORIAL_ENEMIES:
            case GameLevelManager.TUTORIAL_CONSUMABLES:
                tutorialGameManager.StartGame();
                break;
            case GameLevelManager.PRACTICE_MODE_LEVEL:
                practiceGameManager.StartGame();
                break;
            case GameLevelManager.ENDLESS_MODE_LEVEL:
                endlessGameManager.StartGame();
                endlessGame = true;
                break;
            default:
                break;
        }
        // Set for every level type, including an unknown one that starts no sub-manager.
        gameIsStarted = true;
        AnalyticsCustomEvents.StartGameEvent();
    }



    // Update is called once per frame
    void Update()
    {
        if (IsGameOver && !gameOverMenuShowed)
        {
            if (normalGame)
                normalGameManager.GameOver();
            if (endlessGame)
                endlessGameManager.GameOver();
            gameOverMenu.SetActive(true);
            gameOverMenuShowed = true;
        }
    }

    /// <summary>
    /// Only reports to analytics. Normal and endless runs send the same game-over event, flagged
    /// with whether the pause menu ended them, while tutorials and practice send their own events.
    /// </summary>
    public void EndGame(bool fromPauseMenu)
    {
        switch (GameLevelManager.getLevelType())
        {
            case GameLevelManager.NECROMANCER_LEVEL:
            case GameLevelManager.ZOMBIE_LORD_LEVEL:
            case GameLevelManager.WILD_ZOMBIE_HOUND_LEVEL:
            case GameLevelManager.ARMORED_SKELETON_LEVEL:
            case GameLevelManager.SKELETON_KING_LEVEL:
                AnalyticsCustomEvents.GameOverEvent(fromPauseMenu);
                break;
            case GameLevelManager.TUTORIAL_BASICS:
            case GameLevelManager.TUTORIAL_SKILLS:
            case GameLevelManager.TUTORIAL_ENCOUNTERS:
            case GameLevelManager.TUTORIAL_ENEMIES:
            case GameLevelManager.TUTORIAL_CONSUMABLES:
                AnalyticsCustomEvents.EndTutorialEvent();
                break;
            case GameLevelManager.PRACTICE_MODE_LEVEL:
                AnalyticsCustomEvents.EndPractiveModeEvent();
                break;
            case GameLevelManager.ENDLESS_MODE_LEVEL:
                AnalyticsCustomEvents.GameOverEvent(fromPauseMenu);
                break;
            default:
                break;
        }

    }
}
