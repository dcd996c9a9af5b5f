/*
 * Runs practice mode. StartGame adds 100 coins and starts a loop that shows the practice modal and
 * buttons. Every frame, the loop re-enables both spawn buttons once neither spawn coroutine is
 * running and no enemies remain. Each button disables itself and starts a timed coroutine that
 * spawns a fixed batch.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PracticeGameManager : MonoBehaviour
{
    public Stats b1Stats;
    public Stats b2Stats;
    public Stats b3Stats;
    public Stats b4Stats;
    
    public BanditExperience b1Exp;
    public BanditExperience b2Exp;
    public BanditExperience b3Exp;
    public BanditExperience b4Exp;
    
    public Button skeletonsButton;
    public Button zombiesButton;
    
    
    public GameObject practiceModal;
    public GameObject practiceModeButtons;
    public SpawnManager spawnManager;

    private bool spawningZ = false;
    private bool spawningS = false;
    
    public void StartGame()
    {
        CoinManager.IncreaseCount(100);
        StartCoroutine(StartGameLoop());
    }

    private IEnumerator StartGameLoop()
    {
        practiceModal.SetActive(true);
        practiceModeButtons.SetActive(true);
        
        // Has no exit condition, so it runs for as long as the coroutine does.
        while (true)
        {
            if (!spawningZ && !spawningS && EnemyManager.getEnemyCount <= 0)
            {
                zombiesButton.interactable = true;
		        skeletonsButton.interactable = true;
            }
            
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Adds 18 levels and 18 skill points to each of the four bandits, fills their experience to
    /// the maximum needed, and then forces a level-up on each.
    /// </summary>
    public void CloseModalAndLevelChars()
    {
        b1Stats.Level += 18;
        b2Stats.Level += 18;
        b3Stats.Level += 18;
        b4Stats.Level += 18;
        b1Stats.SkillPoints += 18;
        b2Stats.SkillPoints += 18;
        b3Stats.SkillPoints += 18;
        b4Stats.SkillPoints += 18;
        b1Stats.Experience = b1Exp.maxExpNeeded;
        b2Stats.Experience = b2Exp.maxExpNeeded;
        b3Stats.Experience = b3Exp.maxExpNeeded;
        b4Stats.Experience = b4Exp.maxExpNeeded;
        
        b1Exp.ForceLevelUp();
        b2Exp.ForceLevelUp();
        b3Exp.ForceLevelUp();
        b4Exp.ForceLevelUp();
    }
    
    public void ZombiesButtonHandler()
    {
        zombiesButton.interactable = false;
        spawningZ = true;
        StartCoroutine(SummonZombies());
    }

    public void SkeletonsButtonHandler()
    {
        skeletonsButton.interactable = false;
        spawningS = true;
        StartCoroutine(SummonSkeletons());
    }
    
    private IEnumerator SummonZombies()
    {
        // Spawns 25 zombies, one every half second, about 12.5 seconds in all.
        for (int i = 0; i < 25; i++)
        {
            spawnManager.SpawnZombie();
            yield return new WaitForSeconds(0.5f);
        }

        // The flag is cleared only after the last spawn, so the buttons come back only once this
        // whole batch is dead.
        spawningZ = false;
    }

    private IEnumerator SummonSkeletons()
    {
        for (int i = 0; i < 20; i++)
        {
            spawnManager.SpawnSkeleton();
            // True at i = 0, 7 and 14, so each batch adds three archers alongside the 20
            // skeletons.
            if (i % 7 == 0)
            {
                spawnManager.SpawnArcherSkeleton();
            }
            yield return new WaitForSeconds(1f);
        }
        spawningS = false;
    }
}
