/*
 * Runs a normal-mode level. After the starting coins are added, a per-frame loop waits for each
 * wave to be fully spawned and cleared. NextWave then waits on the continue modal and the stage
 * movement. CallNextWave starts the next regular wave or, every seventh wave, the boss wave named
 * by the level type. Clearing a boss wave ends the level: coins are banked, the defeated boss is
 * recorded as progress and the end modal is shown. GameOver is the separate loss path.
 */
using System.Collections;
using UnityEngine;

public class NormalGameManager : MonoBehaviour
{
    public WaveManager waveManager;
    public MovementManager movementManager;
    public RewardManager rewardManager;
    public CurseManager curseManager;
    public BoostsManager boostsManager;
    public ConsumablesManager consumablesManager;
    public Game.GameProgressManager gameProgressManager;

    public GameObject newWaveForm;
    private bool startingNextWave;
    public GameObject continueModal;
    public GameObject endGameModal;

    /// <summary>
    /// A boss wave is due after wave 7, then after 14, 21 and so on.
    /// </summary>
    private int bossWaveRate = 7;
    private int bossWaveAfterThisWave = 7;

    private bool gameLoopRunning = true;
    private int _startingCoins = 100;

    private void Awake()
    {
        if (GameDifficultiesService.Current == "easy")
        {
            _startingCoins = 200;
        }
    }

    public void StartGame()
    {
        CoinManager.IncreaseCount(_startingCoins);
        CoinManager.CheckRewardMultiplier();
        StartCoroutine(StartGameLoop());
    }

    private IEnumerator StartGameLoop()
    {
        while (gameLoopRunning)
        {
            // startingNextWave blocks re-entry while NextWave is still waiting on the modal or the
            // movement.
            if (startingNextWave == false && waveManager.IsAllEnemiesSpawned() && EnemyManager.getEnemyCount <= 0)
            {
                if (waveManager.bossWave)
                {
                    // Clearing a boss wave is the win condition here; unlike endless mode, there
                    // is no continue choice.
                    gameLoopRunning = false;
                    EndGame();
                }
                else
                {
                    waveManager.EndWave();
                    StartNextWave();
                }
            }
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// True only when the current wave number equals the threshold and the current wave is not a
    /// boss wave.
    /// </summary>
    private bool IsNextWaveIsBossWave => !waveManager.bossWave && waveManager.GetWaveNumber() == bossWaveAfterThisWave;
    
    private void StartNextWave()
    {
        startingNextWave = true;
        StartCoroutine(NextWave());
    }

    private IEnumerator NextWave()
    {
        if (waveManager.GetWaveNumber() > 0)
        {
            AnalyticsCustomEvents.WaveCompletedEvent();
        }
        
        // Skipped before wave 1. Otherwise the coroutine yields each frame until something else
        // deactivates the modal.
        continueModal.SetActive(waveManager.GetWaveNumber() > 0);
        while(continueModal.activeSelf) yield return null;
        
        // Evaluated before CallNextWave moves the threshold, so both checks give the same answer.
        // Boss waves skip the resets and the stage move.
        if (!IsNextWaveIsBossWave)
        {
            boostsManager.ResetBoosters();
            curseManager.ResetTemporaryBoostCurses();
            rewardManager.ResetTemporaryBoostRewards();
            movementManager.moveToNextStage();
            
            while (movementManager.IsMoving)
                yield return null;
        }
            
        CallNextWave();

        startingNextWave = false;
    }

    private void CallNextWave()
    {
        if (IsNextWaveIsBossWave)
        {
            // Advanced before the switch, so the threshold moves on even when the level type names
            // no boss.
            bossWaveAfterThisWave += bossWaveRate;
            switch (GameLevelManager.getLevelType())
            {
                case "normal: necromancer":
                    waveManager.StartNecromancerWave();
                    break;
                case "normal: zombie lord":
                    waveManager.StartZombieLordWave();
                    break;
                case "normal: wild zombie hound":
                    waveManager.StartWildZombieHoundWave();
                    break;
                case "normal: armored skeleton":
                    waveManager.StartArmoredSkeletonWave();
                    break;
                case "normal: skeleton king":
                    waveManager.StartSkeletonKingWave();
                    break;
                // A level type with no boss falls back to a regular wave and shows the new-wave
                // form.
                default:
                    waveManager.StartNextWave();
                    newWaveForm.SetActive(true);
                    break;
            }
        }
        else
        {
            waveManager.StartNextWave();
            newWaveForm.SetActive(true);
        }
        
    }

    private void EndGame()
    {
        CoinManager.EndGame();
        CoinsRepository.Increase(CoinManager.getCoinCount);
        
        // Runs before the end modal is shown and records the matching boss defeat as progress. A
        // level type with no boss records nothing.
        CheckIfNewModeUnlocked();
        
        endGameModal.SetActive(true);

        consumablesManager.EndGame();
    }

    private void CheckIfNewModeUnlocked()
    {
        switch (GameLevelManager.getLevelType())
        {
            case "normal: necromancer":
                gameProgressManager.NecromancerDefeated();
                break;
            case "normal: zombie lord":
                gameProgressManager.ZombieLordDefeated();
                break;
            case "normal: wild zombie hound":
                gameProgressManager.WildZombieHoundDefeated();
                break;
            case "normal: armored skeleton":
                gameProgressManager.ArmoredSkeletonDefeated();
                break;
            case "normal: skeleton king":
                gameProgressManager.SkeletonKingDefeated();
                break;
        }
        
    }

    public void GameOver()
    {
        // Integer division: a best of 350 coins banks 87. No end modal is shown here.
        CoinsRepository.Increase(CoinManager.getMaxCoinsCount / 4);

        consumablesManager.EndGame();
    }
}
