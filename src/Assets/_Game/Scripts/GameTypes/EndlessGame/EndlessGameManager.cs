/*
 * Runs the endless mode. StartGame seeds the coins and the boss picker, then a per-frame coroutine
 * waits until the wave manager has spawned everything and no enemies remain, and then advances to
 * the next wave. NextWave waits for the continue modal and the stage move. CallNextWave then
 * starts either a regular wave or a randomly rolled boss wave. After a boss wave is cleared the
 * player chooses to go on, which strengthens all enemies, or to stop, which banks the coins and
 * shows the end modal.
 */
using System.Collections;
using Game.GameTypes.EndlessGame;
using UnityEngine;

public class EndlessGameManager : MonoBehaviour
{
    public WaveManager waveManager;
    public MovementManager movementManager;
    public RewardManager rewardManager;
    public CurseManager curseManager;
    public BoostsManager boostsManager;
    public ConsumablesManager consumablesManager;
    public GameObject newWaveForm;
    private BanditLevelForEndless _banditLevelForEndless;
    private EndlessContinueModal _endlessContinueModal;
    private bool startingNextWave;
    public GameObject continueModal;
    public GameObject endGameModal;

    /// <summary>
    /// Boss waves come every bossWaveRate waves. bossWaveAfterThisWave is the wave number after
    /// which the next boss is due: 5, then 10, 15 and so on.
    /// </summary>
    private int bossWaveRate = 5;
    private int bossWaveAfterThisWave = 5;

    private bool gameLoopRunning = true;

    private int _startingCoins = 100;

    private void Awake()
    {
        _banditLevelForEndless = GetComponent<BanditLevelForEndless>();
        _endlessContinueModal = GetComponent<EndlessContinueModal>();
        // Easy difficulty doubles the starting coins from 100 to 200.
        if (GameDifficultiesService.Current == "easy")
        {
            _startingCoins = 200;   
        }
    }

    public void StartGame()
    {
        CoinManager.IncreaseCount(_startingCoins);
        CoinManager.CheckRewardMultiplier();
        // Must run before the loop starts, so that Roll has its boss list when the first boss wave
        // is called.
        RandomBossHelper.Init();
        StartCoroutine(StartGameLoop());
        _banditLevelForEndless.Init();
    }

    private IEnumerator StartGameLoop()
    {
        while (gameLoopRunning)
        {
            // startingNextWave stops this check from firing again on later frames while the
            // NextWave coroutine is still waiting on the modal or the movement.
            if (startingNextWave == false && waveManager.IsAllEnemiesSpawned() && EnemyManager.getEnemyCount <= 0)
            {
                if (waveManager.bossWave)
                { 
                    yield return _endlessContinueModal.Show();
                    // Declining ends the while loop after this pass, so no further wave is
                    // started.
                    if (_endlessContinueModal.ShouldContinue)
                    {
                        EndlessStrongerEnemies.MakeStronger(waveManager.GetWaveNumber());
                        waveManager.EndWave();
                        StartNextWave();
                    } else {
                        gameLoopRunning = false;
                        EndGame();
                    }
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
    /// True only after the wave whose number equals the threshold, and only if the current wave is
    /// not itself a boss wave.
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
        
        // The modal stays hidden before the first wave (number 0), so the first wave starts
        // without waiting. Otherwise the coroutine yields each frame until something else
        // deactivates the modal.
        continueModal.SetActive(waveManager.GetWaveNumber() > 0);
        while(continueModal.activeSelf) yield return null;

        // The threshold moves on only inside CallNextWave, after this check, so this check and the
        // one in CallNextWave agree about the same wave. Boss waves skip the booster, curse and
        // reward resets and the stage move.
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
            // Moving the threshold on (5 to 10) makes this branch fire once per threshold.
            bossWaveAfterThisWave += bossWaveRate;
            switch (RandomBossHelper.Roll())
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
	    endGameModal.SetActive(true);

        consumablesManager.EndGame();
    }

    public void GameOver()
    {
        // Integer division: a best of 350 coins banks 87. Unlike EndGame, no modal is shown here.
        CoinsRepository.Increase(CoinManager.getMaxCoinsCount / 4);

        consumablesManager.EndGame();
    }
}
