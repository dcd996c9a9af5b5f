/*
 * Runs a paged tutorial inside a modal. StartGame picks an entry page from the level type and
 * starts a chain of coroutines, one per page. Each page fills the title and text, shows its helper
 * object and waits for the Next or Prev button, and some pages spawn enemies or drop coins on a
 * timer while they wait. Each page then yields the previous or next page as a nested coroutine, so
 * the chain runs until Done on the last page. Static fields record the entry page, the latest page
 * shown and whether the end was reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialGameManager : MonoBehaviour
{
    // helper fields
    public GameObject tutorialModal;
	public GameObject tutorialDoneModal;
    public Text titleText;
    public Text textText;
    public GameObject prevButton;
    public GameObject nextButton;
    public Text nextButtonText;
    public GameObject exitCenterButton;
    public SpawnManager spawnManager;

	/// <summary>
	/// Button flags polled by the page loops. Every page clears them before yielding onward, so a
	/// click counts for one page only.
	/// </summary>
	private bool nextClicked;
    private bool prevClicked;
    /// <summary>
    /// These are static, so StartedAtStep, ReachedStep and Completed can be read without a
    /// reference to this component. They keep their values until StartGame or a page overwrites
    /// them.
    /// </summary>
    private static string startedAtStep;
    private static string reachedStep;
    private static bool completed;
    /// <summary>
    /// Assigned in StartGame, not in Start; only the basics-3 and enemies-4 pages use it.
    /// </summary>
    private Carriage cart;
    public GameObject basic1Helper;
    public GameObject basic2Helper;
    public GameObject basic3Helper;
    public GameObject skills1Helper;
    public GameObject skills2Helper;
    public GameObject skills3Helper;
    public GameObject enemies1Helper;
    public GameObject enemies2Helper;
    public GameObject enemies3Helper;
    public GameObject enemies4Helper;
    public GameObject consumables1Helper;
	// helper fields end

	private MinigunSkill minigunSkill;
	private ThrowMolotovSkill molotovSkill;
	private LaunchNapalmSkill napalmSkill;

    // tutorial
    private bool enemiesSpawned = true;

    /// <summary>
    /// Hides every part of the modal so nothing shows before StartGame picks a page.
    /// </summary>
    void Awake()
    {
        titleText.text = string.Empty;
        textText.text = string.Empty;
        prevButton.SetActive(false);
        nextButton.SetActive(false);
        tutorialModal.SetActive(false);
        tutorialDoneModal.SetActive(false);
        exitCenterButton.SetActive(false);
    }

    void Start()
    {
		// ReferenceManager fills its statics in Awake, which Unity runs before any Start for
		// objects loaded with the scene, so bandit3 and bandit4 are set by this point.
		minigunSkill = ReferenceManager.bandit3.GetComponent<MinigunSkill>();
		molotovSkill = ReferenceManager.bandit4.GetComponent<ThrowMolotovSkill>();
		napalmSkill = ReferenceManager.bandit4.GetComponent<LaunchNapalmSkill>();
	}

	public void StartGame()
    {
        // Cleared on each start so completion from an earlier run does not carry over.
        completed = false;
        // initial amount of money to buy stuff
        CoinManager.IncreaseCount(100);
        string tutorialType = GameLevelManager.getLevelType();

        // Each tutorial type enters the chain at its own first page. An unknown type falls back to
        // the basics.
        switch (tutorialType)
        {
            case "tutorial: basics":
                startedAtStep = "tutorial: basics - 1";
                StartCoroutine(StartBasic1());
                break;
            case "tutorial: skills":
                startedAtStep = "tutorial: skills - 1";
                StartCoroutine(StartAboutSkills1());
                break;
            case "tutorial: enemies":
                startedAtStep = "tutorial: enemies - 1";
                StartCoroutine(StartAboutEnemies1());
                break;
            case "tutorial: encounters":
                startedAtStep = "tutorial: encounters - 1";
                StartCoroutine(StartAboutEncounters1());
                break;
            case "tutorial: consumables":
                startedAtStep = "tutorial: consumables - 1";
                StartCoroutine(StartAboutConsumables1());
                break;
            default:
                startedAtStep = "tutorial: basics - 1";
                StartCoroutine(StartBasic1());
                break;
        }
        // Set after the coroutine is started. This works because a coroutine runs synchronously
        // only up to its first yield, and neither page that uses cart is an entry page.
        cart = ReferenceManager.carriage.GetComponent<Carriage>();
    }

    // helper methods
    public void NextButtonClick()
    {
        nextClicked = true;
    }
    /// <summary>
    /// Also sets nextClicked, because the page loops wait only on nextClicked. prevClicked then
    /// selects the backward branch.
    /// </summary>
    public void PrevButtonClick()
    {
        nextClicked = true;
        prevClicked = true;
    }

    // tutorial
    private System.Collections.IEnumerator StartBasic1()
    {
        // Entry page: it sets the visibility of the modal, done modal, exit button and Prev
        // itself, because StartGame can start here directly. Prev stays hidden on this first page,
        // so only the forward branch follows.
        reachedStep = "tutorial: basics - 1";
        tutorialDoneModal.SetActive(false);
        tutorialModal.SetActive(true);
        exitCenterButton.SetActive(false);
        titleText.text = "Basics: Characters";
        textText.text = "Characters are on the left. You can select character by clicking on his portrait in the bottom panel. Each character has skills which you can see in the bottom panel on the right side.";
        nextButton.SetActive(true);
        prevButton.SetActive(false);

        basic1Helper.SetActive(true);

        while (!nextClicked)
        {
            yield return null;
        }

        // hide current text
        basic1Helper.SetActive(false);

        // Yielding the next page's enumerator runs it as a nested coroutine. This one finishes
        // only when the whole rest of the chain does.
        nextClicked = false;
        yield return StartBasic2();
    }
    private System.Collections.IEnumerator StartBasic2()
    {
        reachedStep = "tutorial: basics - 2";
        titleText.text = "Basics: Enemies";
        textText.text = "Enemies always spawn and come from the right side. Characters auto attack with a basic attack, which is enough for fewer enemies, but the most damage come from skills.";
        // Shown here so Prev becomes visible when coming forward from page one.
        prevButton.SetActive(true);

        basic2Helper.SetActive(true);

        // On each frame where the gate is open, this restarts the 3.5-second timer and spawns one
        // zombie and one skeleton while fewer than 20 enemies exist. At the cap the timer still
        // restarts, so the count is checked again 3.5 seconds later.
        while (!nextClicked)
        {
            if (enemiesSpawned)
            {
                // CancelInvoke leaves at most one pending timeout. Invoke finds the method by its
                // name string, so renaming EnemiesSpawnedTimeout breaks this without a compile
                // error.
                CancelInvoke("EnemiesSpawnedTimeout");
                Invoke("EnemiesSpawnedTimeout", 3.5f); // spawn more easily
                enemiesSpawned = false;
                if (EnemyManager.getEnemyCount < 20)
                {
                    spawnManager.SpawnZombie();
                    spawnManager.SpawnSkeleton();
                }
            }
            yield return null;
        }

        // hide current text
        nextClicked = false;
        basic2Helper.SetActive(false);
		
        // prevClicked chooses the direction. Both flags are cleared before the other page starts,
        // so its loop waits for a fresh click.
        if (prevClicked)
        {
            prevClicked = false;
            yield return StartBasic1();
        }
        else
        {
            yield return StartBasic3();
        }
    }
    private System.Collections.IEnumerator StartBasic3()
    {
        reachedStep = "tutorial: basics - 3";
        titleText.text = "Basics: Coins";
        textText.text = "Coins are, like your life in the game. You drop coin with every enemy hit. Dropped coin will spawn goblin which comes to pick it. If you kill a goblin with a coin, you will regain it. If goblin escapes with a coin you will lose that coin.";

        basic3Helper.SetActive(true);

        while (!nextClicked)
        {
            // Drops a coin from the cart every 3 seconds while this page is open, with no cap.
            if (enemiesSpawned)
            {
                CancelInvoke("EnemiesSpawnedTimeout");
                Invoke("EnemiesSpawnedTimeout", 3);
                enemiesSpawned = false;
                cart.DropCoin();
            }
            yield return null;
        }

        // hide current text
        basic3Helper.SetActive(false);

        nextClicked = false;
        if (prevClicked)
        {
            prevClicked = false;
            yield return StartBasic2();
        }
        else
        {
            yield return StartAboutSkills1();
        }

    }
    /// <summary>
    /// Called by Invoke after the delay. It only reopens the shared enemiesSpawned gate, and the
    /// waiting page does the spawning on its next frame. The gate starts true, so the first
    /// spawning page acts on its first frame. A timer started on one page can still fire after a
    /// page switch, so the new page's first spawn waits out the old delay.
    /// </summary>
    private void EnemiesSpawnedTimeout()
    {
        enemiesSpawned = true;
    }
    /// <summary>
    /// Entry page for the skills tutorial. It resets visibility and nextClicked in case StartGame
    /// starts here. Prev leads back into the basics, so it is shown even on this first skills page.
    /// </summary>
    private System.Collections.IEnumerator StartAboutSkills1()
    {
        reachedStep = "tutorial: skills - 1";
        prevButton.SetActive(true);
        tutorialDoneModal.SetActive(false);
        tutorialModal.SetActive(true);
        exitCenterButton.SetActive(false);
        nextClicked = false;

        titleText.text = "Skills: Relation with weapon";
        textText.text = "Each character has skills which you can see in the bottom panel on the right side. Some skills change when you change your weapon. You can change weapon by clicking on it.";

        skills1Helper.SetActive(true);

        nextButton.SetActive(true);


        while (!nextClicked)
        {
            yield return null;
        }

        // hide current text
        skills1Helper.SetActive(false);

        nextClicked = false;
        if (prevClicked)
        {
            prevClicked = false;
            yield return StartBasic3();
        }
        else
        {
            yield return StartAboutSkills2();
        }
    }
    private System.Collections.IEnumerator StartAboutSkills2()
    {
        reachedStep = "tutorial: skills - 2";
        titleText.text = "Skills: Learning";
        textText.text = "To learn the skill you need to click '+' sign above it. Each skill cost single point which you get with a level.";

        skills2Helper.SetActive(true);

        while (!nextClicked)
        {
            yield return null;
        }

        // hide current text
        skills2Helper.SetActive(false);

        nextClicked = false;
        if (prevClicked)
        {
            prevClicked = false;
            yield return StartAboutSkills1();
        }
        else
        {
            yield return StartAboutSkills3();
        }
    }
    private System.Collections.IEnumerator StartAboutSkills3()
    {
        reachedStep = "tutorial: skills - 3";
        titleText.text = "Skills: Types";
        textText.text = "Where are 2 basic skill types. Most skills are simple 'click' skills. 2nd skill for all characters and all skills for 4th character are 'hold' and 'release' skills. You can try all skills in practice mode.";

        skills3Helper.SetActive(true);

		// we will give some skills to show how upgraded skills looks like
		if (minigunSkill.Level == 0)
		{
			// Guarded by Level == 0, so the level-up happens only while the minigun has no level
			// yet.
			minigunSkill.LevelUp();
		}

		while (!nextClicked)
        {
            yield return null;
        }

        nextClicked = false;

        skills3Helper.SetActive(false);

        if (prevClicked)
        {
            prevClicked = false;
            yield return StartAboutSkills2();
        }
        else
        {
            yield return StartAboutEnemies1();
        }
    }
    /// <summary>
    /// Entry page for the enemies tutorial, with the same visibility reset as the other entry
    /// pages. Skeletons spawn every 1.5 seconds here, with no cap on the enemy count.
    /// </summary>
    private System.Collections.IEnumerator StartAboutEnemies1()
    {
        reachedStep = "tutorial: enemies - 1";
        prevButton.SetActive(true);
        tutorialDoneModal.SetActive(false);
        tutorialModal.SetActive(true);
        exitCenterButton.SetActive(false);
        nextClicked = false;

        enemies1Helper.SetActive(true);
        titleText.text = "Enemies: Skeletons";
        textText.text = "Skeletons are one of the weakest enemies. However, some skeletons have armor and are stronger.";
        nextButton.SetActive(true);

        while (!nextClicked)
        {
            if (enemiesSpawned)
            {
                CancelInvoke("EnemiesSpawnedTimeout");
                Invoke("EnemiesSpawnedTimeout", 1.5f); // spawn more easily
                enemiesSpawned = false;
                spawnManager.SpawnSkeleton();
            }
            yield return null;
        }

        enemies1Helper.SetActive(false);

        nextClicked = false;
        if (prevClicked)
        {
            prevClicked = false;
            yield return StartAboutSkills3();
        }
        else
        {
            yield return StartAboutEnemies2();
        }
    }
    private System.Collections.IEnumerator StartAboutEnemies2()
    {
        reachedStep = "tutorial: enemies - 2";
        titleText.text = "Enemies: Zombies";
        textText.text = "Zombies are slow, but enrage and become faster when you hit them. Every hit will stun zombie for a short period of time, so they are vulnerable to fire. Zombies have a chance to revive and become a little faster.";

        enemies2Helper.SetActive(true);

		// we will give some skills to show how damage over time works
		if (molotovSkill.Level == 0)
		{
			// Both level-ups depend on the molotov level alone; the napalm level is never checked.
			// The same block on the enemies-4 page means that whichever of the two pages is
			// reached first, with the molotov at level 0, does the leveling.
			molotovSkill.LevelUp();
			napalmSkill.LevelUp();
		}

		while (!nextClicked)
        {
            if (enemiesSpawned)
            {
                CancelInvoke("EnemiesSpawnedTimeout");
                Invoke("EnemiesSpawnedTimeout", 2f); // spawn more easily
                enemiesSpawned = false;
                // Zombies spawn every 2 seconds with no cap on the enemy count.
                spawnManager.SpawnZombie();
            }
            yield return null;
        }

        // hide current text
        enemies2Helper.SetActive(false);

        nextClicked = false;
        if (prevClicked)
        {
            prevClicked = false;
            yield return StartAboutEnemies1();
        }
        else
        {
            yield return StartAboutEnemies3();
        }
    }
    private System.Collections.IEnumerator StartAboutEnemies3()
    {
        reachedStep = "tutorial: enemies - 3";
        titleText.text = "Enemies: Skeleton archers";
        textText.text = "Skeleton archers have ranged attack and can fast cause a lot of damage. Usually they are behind other enemies, so focus them with ranged skills.";

        enemies3Helper.SetActive(true);

        while (!nextClicked)
        {
            if (enemiesSpawned)
            {
                CancelInvoke("EnemiesSpawnedTimeout");
                Invoke("EnemiesSpawnedTimeout", 1.5f); // spawn more easily
                enemiesSpawned = false;
                // Capped like basics-2: at 20 or more enemies no archer spawns, but the 1.5-second
                // timer still restarts.
                if (EnemyManager.getEnemyCount < 20)
                {
                    spawnManager.SpawnArcherSkeleton();
                }
            }
            yield return null;
        }

        // hide current text
        enemies3Helper.SetActive(false);

        nextClicked = false;
        if (prevClicked)
        {
            prevClicked = false;
            yield return StartAboutEnemies2();
        }
        else
        {
            yield return StartAboutEnemies4();
        }
    }
    private System.Collections.IEnumerator StartAboutEnemies4()
    {
        reachedStep = "tutorial: enemies - 4";
        titleText.text = "Enemies: Goblins";
        textText.text = "Goblins spawn when you drop a coin. They cannot be damaged until they take the coin. Goblins are extremely vulnerable when running with a coin.";

		enemies4Helper.SetActive(true);

		// we will give some skills to show how all characters can hit goblins
		if (molotovSkill.Level == 0)
		{
			molotovSkill.LevelUp();
			napalmSkill.LevelUp();
		}

		while (!nextClicked)
        {
            if (enemiesSpawned)
            {
                CancelInvoke("EnemiesSpawnedTimeout");
                Invoke("EnemiesSpawnedTimeout", 2.5f); // spawn more easily
                enemiesSpawned = false;
                cart.DropCoin();
            }
            yield return null;
        }

        // hide current text
        enemies4Helper.SetActive(false);

        nextClicked = false;
        if (prevClicked)
        {
            prevClicked = false;
            yield return StartAboutEnemies3();
        }
        else
        {
            yield return StartAboutEncounters1();
        }
    }
    /// <summary>
    /// Entry page for encounters. None of the three encounter pages shows a helper object or spawns
    /// anything.
    /// </summary>
    private System.Collections.IEnumerator StartAboutEncounters1()
    {
        reachedStep = "tutorial: encounters - 1";
        prevButton.SetActive(true);
        tutorialDoneModal.SetActive(false);
        tutorialModal.SetActive(true);
        exitCenterButton.SetActive(false);
        nextClicked = false;

        titleText.text = "Encounters: Movement";
        textText.text = "After every fight characters travels forward and can find additional opened crypt. You can make a choice to enter it or leave it. Every crypt has cursed reward. Some curses can make the early game harder.";
        nextButton.SetActive(true);

        while (!nextClicked)
        {
            yield return null;
        }

        nextClicked = false;
        if (prevClicked)
        {
            prevClicked = false;
            yield return StartAboutEnemies4();
        }
        else
        {
            yield return StartAboutEncounters2();
        }
    }
    private System.Collections.IEnumerator StartAboutEncounters2()
    {
        reachedStep = "tutorial: encounters - 2";
        titleText.text = "Encounters: Rewards";
        textText.text = "The most common reward is additional coins. Other rewards are weapon upgrades which last until you finish the level and temporal boost rewards which last only for the next fight. Also, you can find an extra gem which makes one of skill enhanced, it also lasts until you finish the level.";
        // The label stays Next on the encounter pages; only the consumables page changes it.
        nextButtonText.text = "Next";

        while (!nextClicked)
        {
            yield return null;
        }

        nextClicked = false;
        if (prevClicked)
        {
            prevClicked = false;
            yield return StartAboutEncounters1();
        }
        else
        {
            yield return StartAboutEncounters3();
        }
    }
    private System.Collections.IEnumerator StartAboutEncounters3()
    {
        reachedStep = "tutorial: encounters - 3";
        titleText.text = "Encounters: Curses";
        textText.text = "All rewards are cursed. The most common curse is additional enemies. Other curses will make enemies stronger or faster for the next fight or until you finish the level.";
        // Resets the label, because the consumables page sets it to Done and Prev from there lands
        // here.
        nextButtonText.text = "Next";

        while (!nextClicked)
        {
            yield return null;
        }
        nextClicked = false;

        if (prevClicked)
        {
            prevClicked = false;
            yield return StartAboutEncounters2();
        }
        else
        {
            yield return StartAboutConsumables1();
        }


    }
    /// <summary>
    /// Last page, and the entry page for consumables. It labels the Next button Done. Every 2.5
    /// seconds, while fewer than 20 enemies exist, it spawns a skeleton hound, a zombie hound and
    /// an archer.
    /// </summary>
    private System.Collections.IEnumerator StartAboutConsumables1()
    {
        reachedStep = "tutorial: consumables - 1";
        prevButton.SetActive(true);
        tutorialDoneModal.SetActive(false);
        tutorialModal.SetActive(true);
        exitCenterButton.SetActive(false);
        nextClicked = false;

        titleText.text = "Consumables";
        textText.text = "Consumables can help to survive during the bad situation. The game is paused when consumables button is clicked and you can choose one of 3 consumables: \"Kill all visible enemies\", \"Kill half of enemies\", \"Get 200 coins\". You can get consumables from daily rewards, shop or by watching an ad in consumable menu.";
        nextButton.SetActive(true);
        nextButtonText.text = "Done";

        consumables1Helper.SetActive(true);

        while (!nextClicked)
        {
            if (enemiesSpawned)
            {
                CancelInvoke("EnemiesSpawnedTimeout");
                Invoke("EnemiesSpawnedTimeout", 2.5f); // spawn more easily
                enemiesSpawned = false;
                if (EnemyManager.getEnemyCount < 20)
                {
                    spawnManager.SpawnSkeletonHound();
                    spawnManager.SpawnZombieHound();
                    spawnManager.SpawnArcherSkeleton();
                }
            }
            yield return null;
        }

        // hide current text
        consumables1Helper.SetActive(false);

        nextClicked = false;
        if (prevClicked)
        {
            prevClicked = false;
            yield return StartAboutEncounters3();
        }
        else
        {
            // Going forward from the last page ends the chain. It marks completion, clears and
            // hides the modal, and shows the done modal with the center exit button; no further
            // page starts.
            completed = true;
            tutorialModal.SetActive(false);
            nextClicked = false;
            titleText.text = string.Empty;
            textText.text = string.Empty;
            prevButton.SetActive(false);
            nextButton.SetActive(false);
            exitCenterButton.SetActive(true);
            tutorialDoneModal.SetActive(true);
        }
    }

    /// <summary>
    /// Entry page of the current run, or null before any StartGame.
    /// </summary>
    public static string StartedAtStep
    {
        get
        {
            return startedAtStep;
        }
    }

    /// <summary>
    /// The latest page shown, not the furthest one: going back overwrites it with the earlier page.
    /// </summary>
    public static string ReachedStep
    {
        get
        {
            return reachedStep;
        }
    }

    /// <summary>
    /// True only after Done on the consumables page; StartGame resets it.
    /// </summary>
    public static bool Completed
    {
        get
        {
            return completed;
        }
    }
}
