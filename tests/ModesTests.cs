/*
 * Brings scene 1 up in each mode, through the map buttons or by setting the level type directly,
 * and checks the rules of each mode. These are endless levelling, bosses and enemy growth,
 * practice spawning, the tutorial pages, pausing, and leaving. Enemy tracking rests on the shared
 * _seen set. Newcomers fills it to find enemies that appeared during a span of time, and Volley
 * kills an enemy only on the volley after the one that first recorded it. Analytics events are
 * read from EngineHost in the order they were sent, and LastEvent is the most recent.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using Game.GameTypes.EndlessGame;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Scene 1's modes as the game joins them: endless, practice, the tutorials, pause, and leaving a game.</summary>
    public class ModesTests : PlayerTest
    {
        /// <summary>
        /// The tutorial pages in order; each tutorial's first index points into this list and runs
        /// to its end, so Basics (0) sees all 14 pages and Consumables (13) sees only the last.
        /// </summary>
        private static readonly string[] Pages =
        {
            "Basics: Characters", "Basics: Enemies", "Basics: Coins", "Skills: Relation with weapon", "Skills: Learning", "Skills: Types",
            "Enemies: Skeletons", "Enemies: Zombies", "Enemies: Skeleton archers", "Enemies: Goblins",
            "Encounters: Movement", "Encounters: Rewards", "Encounters: Curses", "Consumables",
        };

        /// <summary>
        /// Objects already counted; xUnit builds a new instance for each test, so every test starts
        /// with an empty set.
        /// </summary>
        private readonly HashSet<GameObject> _seen = new HashSet<GameObject>();

        /// <summary>A new player accepts the policy and opens the map.</summary>
        private void Map()
        {
            _player.Boot();
            EngineHost.Run(8f);
            Click("AcceptButtonCliked", "ShowMap");
        }

        /// <summary>A mode whose way in from the start screen StartScreenTests covers.</summary>
        private void Load(string level)
        {
            _player.Boot();
            // The level type is set before the game scene loads; one Step then runs its first
            // frame.
            GameLevelManager.setLevelType(level);
            EngineHost.LoadScene(Player.GameScene);
            EngineHost.Step();
        }

        private void Escape() => _player.Execute("key Escape");
        private static bool Enabled(string name) => GameObject.Find(name).GetComponent<Button>().interactable;
        private static Stats[] Bandits => new[] { ReferenceManager.bandit1, ReferenceManager.bandit2, ReferenceManager.bandit3, ReferenceManager.bandit4 }.Select(b => b.GetComponent<Stats>()).ToArray();
        /// <summary>
        /// Only root objects tagged Enemy that have a Stats and are not dead count, which leaves
        /// out an enemy's child parts and the dead.
        /// </summary>
        private static Stats[] Enemies => GameObject.FindGameObjectsWithTag("Enemy").Where(e => e.transform.parent == null).Select(e => e.GetComponent<Stats>()).Where(s => s != null && !s.isDead).ToArray();
        private static (string name, Dictionary<string, object> data) LastEvent => EngineHost.AnalyticsEvents.Last();

        /// <summary>Stands in for the bandits' shots: each enemy on the road since the last volley dies, bosses aside.</summary>
        private void Volley()
        {
            // HashSet.Add returns false for an object already present, so the first volley to see
            // an enemy only records it, and the next one, half a second later in the endless loop,
            // kills it; bosses and untargetable enemies are skipped.
            foreach (Stats enemy in Enemies.Where(e => !e.Boss && e.isTargetable && !_seen.Add(e.gameObject)))
            {
                ActivateAction.Hit(enemy.gameObject, enemy.Health + 1, ReferenceManager.bandit1);
            }
        }

        /// <summary>The names of the enemies that came during this much time, killed or not.</summary>
        private string[] Newcomers(float seconds)
        {
            // Every enemy present now, children included, is marked seen, so only later arrivals
            // count.
            _seen.UnionWith(GameObject.FindGameObjectsWithTag("Enemy"));
            var names = new SortedSet<string>();
            for (float t = 0f; t < seconds; t += .5f)
            {
                EngineHost.Run(.5f);
                // A SortedSet keeps each name once and in order, so expected arrays are written
                // sorted, Archer Skeleton before Skeleton; 4 s gives 8 half-second runs, 35 s
                // gives 70.
                names.UnionWith(GameObject.FindGameObjectsWithTag("Enemy").Where(e => e.transform.parent == null && _seen.Add(e)).Select(e => e.name));
            }
            return names.ToArray();
        }

        /// <summary>Endless mode, its waves cleared, wave-cleared modals closed, up to the first boss's defeat.</summary>
        private void PlayEndlessToTheFirstBoss()
        {
            Load(GameLevelManager.ENDLESS_MODE_LEVEL);
            Assert.All(Bandits, b => Assert.Equal(16, b.Level));
            WaveManager waves = ReferenceManager.waveManager;
            Stats boss = null;
            // At most 1000 half-second steps (500 s); the loop stops at the first engine error or
            // once the endless continue modal shows.
            for (int i = 0; i < 1000 && !Shown("Endless Continue Modal") && EngineHost.Errors.Count == 0; i++)
            {
                EngineHost.Run(.5f);
                Volley();
                if (Shown("LeaveButtonClick")) Click("LeaveButtonClick");
                if (Shown("Continue")) Click("Continue");
                // Checked while no boss has been found yet: when the boss wave begins, it must be
                // wave 5.
                if (boss == null && waves.bossWave) Assert.Equal(5, waves.GetWaveNumber());
                // The first boss found is kept and hit for 1000 on each step until it is dead.
                boss = boss ?? Enemies.FirstOrDefault(e => e.Boss);
                if (boss != null && !boss.isDead) ActivateAction.Hit(boss.gameObject, 1000, ReferenceManager.bandit1);
            }
            Assert.Empty(EngineHost.Errors);
            Assert.True(boss.isDead);
            Assert.True(Shown("Endless Continue Modal"));
            // One waveCompleted event per wave, carrying wave numbers 1 to 5 in order.
            Assert.Equal(new object[] { 1, 2, 3, 4, 5 }, EngineHost.AnalyticsEvents.Where(e => e.name == "waveCompleted").Select(e => e.data["waveNumber"]));
        }

        [Fact]
        public void EndlessStartsLevelledBringsABossAfterWaveFiveAndContinuesWithStrongerEnemies()
        {
            PlayEndlessToTheFirstBoss();
            Click("ContinueButtonClick");
            // Continuing after the boss raises the enemies' shared bonus to 10 health and 2
            // damage.
            Assert.Equal(10, ReferenceManager.statsGlobalAdditional.Health);
            Assert.Equal(2, ReferenceManager.statsGlobalAdditional.Damage);
            Click("Continue");
            EngineHost.Run(15f);
            Assert.Equal(6, ReferenceManager.waveManager.GetWaveNumber());
            Assert.False(ReferenceManager.waveManager.bossWave);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void LeavingEndlessAfterABossBanksTheCoinsAndTheEndModalLeadsToTheMap()
        {
            PlayEndlessToTheFirstBoss();
            int coins = CoinManager.getCoinCount;
            Click("ExitButtonClick");
            Assert.True(Shown("End Game Modal"));
            // Exiting banks half the coins; with 301 coins, integer division stores 150.
            Assert.Equal(coins / 2, PlayerPrefs.GetInt("coins"));

            Click("BackToMenu");
            // The gameOver event records that the exit did not come from the pause menu.
            Assert.Equal(("gameOver", false), (LastEvent.name, LastEvent.data["fromPauseMenu"]));
            EngineHost.Run(1.5f);
            Assert.Equal(Player.StartScreenScene, SceneManager.GetActiveScene().buildIndex);
            Assert.True(Shown("MapCanvas"));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void RandomBossesNeverComeTwiceInARowAndAllFiveCome()
        {
            // A fixed seed makes the 100 rolls the same on every run.
            Random.InitState(1);
            RandomBossHelper.Init();
            string[] bosses = Enumerable.Range(0, 100).Select(_ => RandomBossHelper.Roll()).ToArray();
            // Zip with Skip(1) pairs each roll with the next one, so any repeat in a row is found.
            Assert.DoesNotContain(bosses.Zip(bosses.Skip(1)), pair => pair.First == pair.Second);
            Assert.Equal(5, bosses.Distinct().Count());
        }

        /// <summary>
        /// Each case gives a difficulty and wave, then the expected global health and damage bonus:
        /// normal wave 10 gives 20 and 3, hard wave 30 gives 30 and 5, and hard wave 51 gives 0
        /// health while damage stays 5.
        /// </summary>
        [Theory]
        [InlineData("normal", 10, 20, 3)]
        [InlineData("hard", 30, 30, 5)]
        [InlineData("hard", 51, 0, 5)]
        public void EnemiesGrowStrongerByDifficultyAndWaveUpToACap(string difficulty, int wave, int health, int damage)
        {
            Load(GameLevelManager.ENDLESS_MODE_LEVEL);
            PlayerPrefs.SetString("difficulty", difficulty);
            GameDifficultiesService.Init();
            EndlessStrongerEnemies.MakeStronger(wave);
            Assert.Equal((health, damage), (ReferenceManager.statsGlobalAdditional.Health, ReferenceManager.statsGlobalAdditional.Damage));
        }

        [Fact]
        public void PracticeLevelsTheBanditsAtOnceSpawnsEachGroupOnDemandAndCostsNoCoins()
        {
            Map();
            PlayerPrefs.SetInt(ConsumablesRepository.KillAllKey, 3);
            Click("Practice");
            Assert.True(Shown("Practice Modal"));
            Click("CloseModalAndLevelChars");
            Assert.False(Shown("Practice Modal"));
            // Closing the modal with this button sets every bandit to level 20 with 20 skill
            // points.
            Assert.All(Bandits, b => Assert.Equal((20, 20), (b.Level, b.SkillPoints)));

            Click("SkeletonsButtonHandler");
            // Pressing skeletons disables that button only; the zombies button stays usable, and
            // the skeletons one stays off while the group lives.
            Assert.Equal((true, false), (Enabled("ZombiesButtonHandler"), Enabled("SkeletonsButtonHandler")));
            Assert.Equal(new[] { "Archer Skeleton(Clone)", "Skeleton(Clone)" }, Newcomers(35f));
            Assert.False(Enabled("SkeletonsButtonHandler"));
            // The carriage's health is above 100, and coins stay at 100 while enemies are about.
            Assert.True(ReferenceManager.carriage.GetComponent<Stats>().Health > 100);
            Assert.Equal(100, CoinManager.getCoinCount);

            // Up to three kill-alls, matching the stock of 3, stopping once no enemy is left;
            // after that, both spawn buttons are enabled again.
            for (int i = 0; i < 3 && EnemyManager.getEnemyCount > 0; i++)
            {
                Click("Consumables", "Kill All", "CloseConsumablesMenu");
                EngineHost.Run(1f);
            }
            Assert.Equal(0, EnemyManager.getEnemyCount);
            Assert.Equal((true, true), (Enabled("ZombiesButtonHandler"), Enabled("SkeletonsButtonHandler")));
            Click("ZombiesButtonHandler");
            Assert.Equal((false, true), (Enabled("ZombiesButtonHandler"), Enabled("SkeletonsButtonHandler")));
            Assert.Equal(new[] { "Zombie(Clone)" }, Newcomers(1f));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void EachTutorialStepsThroughItsPagesSpawningAndLevellingToTheDoneModalThenBackToTheMap()
        {
            var spawns = new Dictionary<string, string[]>
            {
                ["Basics: Enemies"] = new[] { "Skeleton(Clone)", "Zombie(Clone)" },
                ["Basics: Coins"] = new[] { "Golden Goblin(Clone)" },
                ["Enemies: Skeletons"] = new[] { "Skeleton(Clone)" },
                ["Enemies: Zombies"] = new[] { "Zombie(Clone)" },
                ["Enemies: Skeleton archers"] = new[] { "Archer Skeleton(Clone)" },
                ["Enemies: Goblins"] = new[] { "Golden Goblin(Clone)" },
                ["Consumables"] = new[] { "Archer Skeleton(Clone)", "Skeleton Hound(Clone)", "Zombie Hound(Clone)" },
            };
            var tutorials = new (string button, string level, int first)[]
            {
                ("TutorialBasics", GameLevelManager.TUTORIAL_BASICS, 0), ("TutorialSkills", GameLevelManager.TUTORIAL_SKILLS, 3),
                ("TutorialEnemies", GameLevelManager.TUTORIAL_ENEMIES, 6), ("TutorialEncounters", GameLevelManager.TUTORIAL_ENCOUNTERS, 10),
                ("TutorialConsumables", GameLevelManager.TUTORIAL_CONSUMABLES, 13),
            };
            Map();
            foreach (var tutorial in tutorials)
            {
                Click("ShowTutorialsModal", tutorial.button);
                for (int page = tutorial.first; page < Pages.Length; page++)
                {
                    Assert.Equal(Pages[page], TextOf("Tutorial Title"));
                    // A page with no entry in spawns must spawn nothing during its 4 s.
                    Assert.Equal(spawns.TryGetValue(Pages[page], out string[] names) ? names : new string[0], Newcomers(4f));
                    // On each tutorial's second page, Prev must show the previous title, and Next
                    // returns before the usual Next.
                    if (page == tutorial.first + 1)
                    {
                        Click("PrevButtonClick");
                        Assert.Equal(Pages[page - 1], TextOf("Tutorial Title"));
                        Click("NextButtonClick");
                    }
                    Click("NextButtonClick");
                }
                Assert.True(Shown("Tutorial Done Modal"));
                Assert.False(Shown("Tutorial Modal"));
                // Only tutorials starting at page 5 or earlier (Basics, Skills) expect the minigun
                // skill at level 1; the molotov's cut-off of page 7 adds Enemies.
                Assert.Equal(tutorial.first <= 5 ? 1 : 0, ReferenceManager.bandit3.GetComponent<MinigunSkill>().Level);
                Assert.Equal(tutorial.first <= 7 ? 1 : 0, ReferenceManager.bandit4.GetComponent<ThrowMolotovSkill>().Level);

                Click("ExitCenterButton");
                Assert.Equal("endTutorial", LastEvent.name);
                // Every run ends on the consumables page, so reachedStep is the same for all five
                // while startedAtStep names each tutorial's level.
                Assert.Equal((tutorial.level + " - 1", "tutorial: consumables - 1", true), (LastEvent.data["startedAtStep"], LastEvent.data["reachedStep"], LastEvent.data["completed"]));
                EngineHost.Run(1.5f);
                Assert.True(Shown("MapCanvas"));
            }
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void PauseStopsTimeByButtonOrEscapeExceptWhileTheHelpOrConsumablesAreOpen()
        {
            Load(GameLevelManager.PRACTICE_MODE_LEVEL);
            Click("Pause");
            // Time.time is read once paused; after 1 s of running, it is unchanged and timeScale
            // is 0.
            float paused = Time.time;
            EngineHost.Run(1f);
            Assert.Equal((0f, paused, true), (Time.timeScale, Time.time, Shown("Pause Menu")));
            Click("Resume");
            Assert.Equal((1f, false), (Time.timeScale, Shown("Pause Menu")));

            Escape();
            Assert.Equal(0f, Time.timeScale);
            Click("ShowHelpScreen");
            // Escape while the help screen is open changes nothing: time stays stopped and the
            // help screen stays up.
            Escape();
            Assert.Equal((0f, true), (Time.timeScale, Shown("Help Screen")));
            Click("HideHelpScreen");
            Escape();
            Assert.Equal((1f, false), (Time.timeScale, Shown("Pause Menu")));

            Click("Consumables");
            Escape();
            // With the consumables menu open, Escape brings no pause menu and time is at 0; once
            // it is closed, Escape stops time again.
            Assert.Equal((0f, false), (Time.timeScale, Shown("Pause Menu")));
            Click("CloseConsumablesMenu");
            Escape();
            Assert.Equal(0f, Time.timeScale);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void LeavingFromThePauseMenuSendsTheModesEventAndOpensTheMapWithTimeRunning()
        {
            Map();
            // Practice must send endPracticeMode on leaving, and a normal Necromancer game must
            // send gameOver.
            foreach (var (start, name) in new[] { (new[] { "Practice" }, "endPracticeMode"), (new[] { "OpenNecromancerModal", "StartNormalGame" }, "gameOver") })
            {
                Click(start);
                EngineHost.Run(2f);
                Assert.Equal(Player.GameScene, SceneManager.GetActiveScene().buildIndex);
                Click("Pause", "BackToMenu");
                Assert.Equal(name, LastEvent.name);
                Assert.Equal(Player.StartScreenScene, SceneManager.GetActiveScene().buildIndex);
                Assert.Equal((true, 1f), (Shown("MapCanvas"), Time.timeScale));
            }
            // Only the last event, from the normal game, is checked for the pause-menu flag.
            Assert.True((bool)LastEvent.data["fromPauseMenu"]);
            Assert.Empty(EngineHost.Errors);
        }
    }
}
