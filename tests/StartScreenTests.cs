/*
 * Drives the start scene the way a player would, through boot, the intro slide, the policy modal,
 * the menu, the map, the shop, characters, daily rewards, credits, sound and exit. Each test puts
 * PlayerPrefs into a known state, loads scene 0 through Restart, then presses buttons by object
 * name and checks what is shown, the texts, button interactability, the active scene and logged
 * analytics events. Restarting after a change shows which choices are kept in PlayerPrefs. Each
 * test also checks that no engine errors were logged.
 */
using System;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The start screen's jobs, played through scene 0 as a person does.</summary>
    public class StartScreenTests : PlayerTest
    {
        /// <summary>
        /// Seconds of simulated time given to the intro slide; the first test shows the camera
        /// moving from below -35 to exactly 0 within this span.
        /// </summary>
        private const float Slide = 8f;

        /// <summary>A returning player (policy accepted) with these coins, at the menu after the slide.</summary>
        private void Menu(int coins = 0)
        {
            // Boot comes first, and only then the prefs are written, so the writes are in place
            // when Restart loads the scene again and its scripts read them.
            _player.Boot();
            PlayerPrefs.SetString("pp", "a");
            PlayerPrefs.SetInt("coins", coins);
            Restart();
        }

        /// <summary>The game starts again (scene 0 loads), from the scene given.</summary>
        private static void Restart(int previousScene = -1, float run = Slide)
        {
            // The previous scene is set before the load because the start screen reads it on load:
            // the default -1 plays the slide, while Player.GameScene skips it and opens the map.
            PreviousScene.setSceneIndex(previousScene);
            EngineHost.LoadScene(Player.StartScreenScene);
            EngineHost.Run(run);
        }

        /// <summary>
        /// GameObject.Find only returns active objects, so this helper, CameraX and the other
        /// lookups by name throw if the object is hidden or missing.
        /// </summary>
        private static bool Enabled(string name) => GameObject.Find(name).GetComponent<Button>().interactable;
        private static float CameraX => GameObject.Find("Main Camera").transform.position.x;
        private static int ActiveScene => SceneManager.GetActiveScene().buildIndex;
        /// <summary>
        /// Event names in logged order, so a test can count repeats, as the shop test does with
        /// three purchases.
        /// </summary>
        private static string[] Events => EngineHost.AnalyticsEvents.Select(e => e.name).ToArray();

        [Fact]
        public void NewPlayerSeesTheSlideThenThePolicyOnceAndAReturningPlayerTheMenu()
        {
            _player.Boot();
            // Right after boot the camera is still far left, before the slide has moved it, and
            // neither the menu nor the policy modal is up yet.
            Assert.True(CameraX < -35f);
            Assert.False(Shown("MenuView") || Shown("PolicyModal"));
            EngineHost.Run(Slide);
            Assert.Equal(0f, CameraX);
            Assert.True(Shown("PolicyModal"));
            Assert.False(Shown("MenuView"));

            // The button name is used exactly as the scene spells it.
            Click("AcceptButtonCliked");
            Assert.True(Shown("MenuView"));
            Assert.False(Shown("PolicyModal"));

            // The second start sees the accepted policy in prefs and goes straight to the menu,
            // which shows the policy is asked for only once.
            Restart();
            Assert.True(Shown("MenuView"));
            Assert.False(Shown("PolicyModal"));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void ComingBackFromAGameSkipsTheSlideAndShowsTheMap()
        {
            Menu();
            // A tenth of a second is enough here because coming back from a game skips the slide,
            // so the camera is already at 0.
            Restart(Player.GameScene, .1f);
            Assert.Equal(0f, CameraX);
            Assert.True(Shown("MapCanvas"));
            Assert.False(Shown("MenuCanvas"));
            Assert.True(GameObject.Find("Map Camera").GetComponent<Camera>().enabled);
            // Camera.main returns null when no enabled camera tagged MainCamera is left, so only
            // the map camera is rendering.
            Assert.Null(Camera.main);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void EachDifficultyDisablesItsButtonDescribesItselfAndIsKept()
        {
            Menu();
            Click("ShowMap");
            // Easy is the starting difficulty, so its toggle begins disabled.
            Assert.False(Enabled("ToggleEasy"));
            // Each click lands on an enabled toggle, because every level differs from the one
            // before it; the list ends on Hard so the restart below can check that Hard is kept.
            foreach (string level in new[] { "Hard", "Normal", "Easy", "Hard" })
            {
                Click("Toggle" + level);
                Assert.StartsWith("Difficulty: " + level, TextOf("DifficultyText"));
                // Only the selected level's toggle is disabled; for example after Normal the
                // expected row is { true, false, true }.
                Assert.Equal(new[] { level != "Easy", level != "Normal", level != "Hard" },
                    new[] { Enabled("ToggleEasy"), Enabled("ToggleNormal"), Enabled("ToggleHard") });
            }
            Restart();
            Click("ShowMap");
            Assert.Equal(GameDifficultiesService.HARD, GameDifficultiesService.Current);
            Assert.False(Enabled("ToggleHard"));
            Assert.StartsWith("Difficulty: Hard", TextOf("DifficultyText"));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void TheMapOpensAndGoesBackWithOneModalOpenAtATime()
        {
            Menu();
            // The buttons are pressed one after another, so the tutorials modal is opened from the
            // map.
            Click("ShowMap", "ShowTutorialsModal");
            Assert.True(Shown("TutorialsModal"));
            // Opening a boss modal closes the tutorials modal, and opening tutorials closes the
            // boss modal, so one modal is open at a time.
            Click("OpenNecromancerModal");
            Assert.Equal("Necromancer", TextOf("Title"));
            Assert.False(Shown("TutorialsModal"));
            Click("ShowTutorialsModal");
            Assert.False(Shown("NormalGameModal"));

            Click("BackToMenu");
            Assert.True(Shown("MenuView"));
            Assert.False(Shown("MapCanvas"));
            Click("ShowMap");
            // Escape on the map goes back to the menu and does not quit, unlike Escape on the menu
            // itself in the last test.
            _player.Execute("key Escape");
            Assert.True(Shown("MenuView"));
            Assert.False(EngineHost.QuitRequested);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void ABossFirstDefeatedUnlocksTheNextMapWithTheNewModeModalOnce()
        {
            Menu();
            Click("ShowMap");
            // Pressing a locked boss button returns this message instead of acting, and the locked
            // button is drawn black.
            Assert.Equal("button OpenZombieLordModal is not interactable\n", _player.Click("OpenZombieLordModal"));
            Assert.Equal(Color.black, GameObject.Find("OpenZombieLordModal").GetComponent<Image>().color);
            Assert.False(Shown("NewModeUnlockedModal"));

            // The defeat is recorded through the manager in the scene; the restart from the game
            // scene then brings up the unlock modal.
            UnityEngine.Object.FindObjectOfType<GameProgressManager>().NecromancerDefeated();
            Restart(Player.GameScene, .1f);
            Assert.Equal("New game mode unlocked: Zombie Lord", TextOf("NewModeUnlockedText"));
            Assert.True(Shown("ZombieLordImage"));
            Assert.False(Shown("EndlessModeImage"));
            Assert.Equal(GameProgressRepository.Unlocked, PlayerPrefs.GetInt(GameProgressRepository.ZombieLordKey));
            Assert.True(Enabled("OpenZombieLordModal"));
            Assert.Equal(Color.white, GameObject.Find("OpenZombieLordModal").GetComponent<Image>().color);
            // Only the next boss unlocks; the one after it stays locked.
            Assert.False(Enabled("OpenWildZombieHoundModal"));
            Click("HideNewModeUnlockedModal");

            // A second return from a game does not show the modal again, while the unlock stays in
            // prefs.
            Restart(Player.GameScene, .1f);
            Assert.False(Shown("NewModeUnlockedModal"));
            Assert.True(Enabled("OpenZombieLordModal"));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void StartingABossPlaysItsAnimationSetsTheLevelAndLoadsTheGame()
        {
            // Each animation value is the time in seconds between pressing start and the game
            // scene loading.
            var bosses = new (string name, string title, string level, float animation)[]
            {
                ("Necromancer", "Necromancer", GameLevelManager.NECROMANCER_LEVEL, 1.7f),
                ("ZombieLord", "Zombie Lord", GameLevelManager.ZOMBIE_LORD_LEVEL, 1.9f),
                ("WildZombieHound", "Wild Zombie Hound", GameLevelManager.WILD_ZOMBIE_HOUND_LEVEL, 2.1f),
                ("ArmoredSkeleton", "Armored Skeleton", GameLevelManager.ARMORED_SKELETON_LEVEL, .6f),
                ("SkeletonKing", "Skeleton King", GameLevelManager.SKELETON_KING_LEVEL, 2.2f),
            };
            foreach (var boss in bosses)
            {
                // Menu reboots with fresh prefs on each pass; the four later bosses are then
                // unlocked and the scene is restarted so the map reads them. Necromancer needs no
                // key here.
                Menu();
                foreach (string key in new[] { GameProgressRepository.ZombieLordKey, GameProgressRepository.WildZombieHoundKey, GameProgressRepository.ArmoredSkeletonKey, GameProgressRepository.SkeletonKingKey })
                {
                    PlayerPrefs.SetInt(key, GameProgressRepository.Unlocked);
                }
                Restart();
                Click("ShowMap", "Open" + boss.name + "Modal");
                Assert.Equal(boss.title, TextOf("Title"));
                Click("StartNormalGame");
                Assert.False(Shown("NormalGameModal"));
                // While the boss animation plays, a blocker covers the screen and takes the
                // clicks.
                Assert.True(Shown("ClicksBlocking"));
                Assert.True(GameObject.Find(boss.name).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Start"));
                // The level type is set when start is pressed, before the scene changes.
                Assert.Equal(boss.level, GameLevelManager.getLevelType());
                // Checking 0.1 s before and 0.1 s after the animation length pins the load to that
                // window; for Necromancer the scene is still 0 at 1.6 s and the game by 1.8 s.
                EngineHost.Run(boss.animation - .1f);
                Assert.Equal(Player.StartScreenScene, ActiveScene);
                EngineHost.Run(.2f);
                Assert.Equal(Player.GameScene, ActiveScene);
                // The game scene sees the start screen as its previous scene.
                Assert.Equal(Player.StartScreenScene, PreviousScene.getSceneIndex());
                Assert.Empty(EngineHost.Errors);
            }
        }

        [Fact]
        public void TheEndlessModeIsLockedUntilTheSkeletonKingIsDefeated()
        {
            Menu();
            // Setting the Skeleton King key alone does not enable the endless button; the defeat
            // call below does.
            PlayerPrefs.SetInt(GameProgressRepository.SkeletonKingKey, GameProgressRepository.Unlocked);
            Restart();
            Click("ShowMap");
            Assert.False(Enabled("ShowEndlessGameModal"));

            UnityEngine.Object.FindObjectOfType<GameProgressManager>().SkeletonKingDefeated();
            Restart(Player.GameScene, .1f);
            Assert.Equal("New game mode unlocked: Endless Mode", TextOf("NewModeUnlockedText"));
            // Opening the endless modal also hides the unlock modal.
            Click("ShowEndlessGameModal");
            Assert.False(Shown("NewModeUnlockedModal"));
            Click("StartEndlessGameMode");
            Assert.Equal(GameLevelManager.ENDLESS_MODE_LEVEL, GameLevelManager.getLevelType());
            // The endless mode loads the game with no time run in between, unlike a boss start.
            Assert.Equal(Player.GameScene, ActiveScene);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void EachTutorialAndThePracticeModeLoadTheGameWithTheirLevel()
        {
            var levels = new (string button, string level)[]
            {
                ("TutorialBasics", GameLevelManager.TUTORIAL_BASICS),
                ("TutorialEnemies", GameLevelManager.TUTORIAL_ENEMIES),
                ("TutorialSkills", GameLevelManager.TUTORIAL_SKILLS),
                ("TutorialEncounters", GameLevelManager.TUTORIAL_ENCOUNTERS),
                ("TutorialConsumables", GameLevelManager.TUTORIAL_CONSUMABLES),
                ("Practice", GameLevelManager.PRACTICE_MODE_LEVEL),
            };
            foreach (var level in levels)
            {
                Menu();
                // Tutorials and practice load the game scene right after the click, with no time
                // run in between.
                Click("ShowMap", "ShowTutorialsModal", level.button);
                Assert.Equal(level.level, GameLevelManager.getLevelType());
                Assert.Equal(Player.GameScene, ActiveScene);
                Assert.Empty(EngineHost.Errors);
            }
        }

        [Fact]
        public void TheShopSellsEachConsumableForCoinsAndKeepsTheCounts()
        {
            // 850 coins cover all three items: 850 - 400 = 450, 450 - 200 = 250, 250 - 250 = 0.
            Menu(850);
            Click("ShowShopModal");
            Assert.Equal(new[] { "0", "0", "0" }, new[] { TextOf("C1Count"), TextOf("C2Count"), TextOf("C3Count") });
            // Each row gives the coins left and which buy buttons stay enabled; at 250 only the
            // 400-coin item is disabled, and at 0 all three are.
            var steps = new (string buy, int coins, bool[] enabled)[]
            {
                ("Buy100Kill", 450, new[] { true, true, true }),
                ("Buy50Kill", 250, new[] { false, true, true }),
                ("BuyPlusCoins", 0, new[] { false, false, false }),
            };
            foreach (var step in steps)
            {
                Click(step.buy);
                Assert.Equal(step.coins.ToString(), TextOf("Coins"));
                Assert.Equal(step.enabled, new[] { "Buy100Kill", "Buy50Kill", "BuyPlusCoins" }.Select(Enabled));
                // The price buttons follow the same rule as the buy buttons.
                Assert.Equal(step.enabled, new[] { "Buy100KillPrice", "Buy50KillPrice", "BuyPlusCoinsPrice" }.Select(Enabled));
            }
            Assert.Equal(new[] { "1", "1", "1" }, new[] { TextOf("C1Count"), TextOf("C2Count"), TextOf("C3Count") });
            Assert.Equal(3, Events.Count(e => e == "consumableBought"));

            Restart();
            Click("ShowShopModal");
            Assert.Equal("0", TextOf("Coins"));
            Assert.Equal(new[] { "1", "1", "1" }, new[] { TextOf("C1Count"), TextOf("C2Count"), TextOf("C3Count") });
            // The count is also written to the consumables store, so it survives the restart.
            Assert.Equal(1, ConsumablesRepository.Amount(ConsumablesRepository.KillAllKey));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void CharactersAreBrowsedAndUpgradedWithCoins()
        {
            Menu(350);
            Click("ShowCharactersModal");
            // The overview of character 2 shows no damage bonus before anything is bought.
            Assert.Equal("+0", TextOf("B2Damage"));
            // SelectCharacter1 shows bandit 2 (B2Image), so the selection index counts from 0 and
            // the bandit numbers from 1.
            Click("SelectCharacter1");
            Assert.True(Shown("B2Image"));
            Assert.Equal(new[] { "0 / 10", "0 / 10", "0 / 20" }, new[] { TextOf("DamageText"), TextOf("RangeText"), TextOf("SkillsPowerText") });
            // Damage and range cost 100 each (350 to 150), and the next level of each is priced at
            // 125.
            Click("BuyDamage", "BuyRange");
            Assert.Equal(new[] { "1 / 10", "1 / 10", "125 coins", "125 coins" }, new[] { TextOf("DamageText"), TextOf("RangeText"), TextOf("DamageCost"), TextOf("RangeCost") });
            Assert.Equal("150", TextOf("Coins"));
            // Skills power costs 100 as well, leaving 50, which is below every price, so all six
            // buy controls turn off.
            Click("BuySkillsPower");
            Assert.Equal("1 / 20", TextOf("SkillsPowerText"));
            Assert.Equal("50", TextOf("Coins"));
            Assert.DoesNotContain(true, new[] { "BuyDamage", "BuyRange", "BuySkillsPower", "BuyDamageContainer", "BuyRangeContainer", "BuySkillsPowerContainer" }.Select(Enabled));
            // One upgrade event is logged per purchase, in buying order, with its type in the
            // data.
            Assert.Equal(new[] { "B2D", "B2R", "B2SP" }, EngineHost.AnalyticsEvents.Where(e => e.name == "characterUpgradeBought").Select(e => (string)e.data["type"]));

            // Browsing wraps in both directions: next from bandit 4 gives 1, and previous from 1
            // gives 4. The other bandits still show no upgrades.
            foreach (var (button, bandit) in new[] { ("NextCharacter", 3), ("NextCharacter", 4), ("NextCharacter", 1), ("PreviousCharacter", 4) })
            {
                Click(button);
                Assert.True(Shown("B" + bandit + "Image"));
                Assert.Equal("0 / 10", TextOf("DamageText"));
            }
            Click("HideCharactersModal");
            Restart();
            Click("ShowCharactersModal");
            // After the restart the overview keeps bandit 2's three upgrades and shows none for
            // bandit 1.
            Assert.Equal(new[] { "+1", "+1", "+1", "+0" }, new[] { TextOf("B2Damage"), TextOf("B2Range"), TextOf("B2SkillsPower"), TextOf("B1Damage") });
            Assert.Equal(50, PlayerPrefs.GetInt("coins"));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void UpgradesBoughtOnTheStartScreenMakeThatBanditStrongerInTheNextGame()
        {
            (int damage, float cooldown) fresh = PracticeAfterBuying();
            (int damage, float cooldown) upgraded = PracticeAfterBuying("BuyDamage", "BuySkillsPower");
            // One damage level adds exactly 1 to the bandit's Damage stat, and skills power lowers
            // the skill's cooldown.
            Assert.Equal(fresh.damage + 1, upgraded.damage);
            Assert.True(upgraded.cooldown < fresh.cooldown);
            Assert.Empty(EngineHost.Errors);
        }

        /// <summary>Buys these upgrades for bandit 1, starts a practice game and levels his pistol shot: his damage and its cooldown.</summary>
        private (int damage, float cooldown) PracticeAfterBuying(params string[] upgrades)
        {
            // Each call restarts from a fresh menu with 350 coins, so the two runs share no
            // upgrades.
            Menu(350);
            // SelectCharacter0 picks bandit 1, the same bandit looked up in the game below.
            Click("ShowCharactersModal", "SelectCharacter0");
            Click(upgrades);
            // The skill is leveled in the game before it is read, so GetSkill(0) has a cooldown to
            // compare.
            Click("HideCharactersModal", "ShowMap", "Practice", "CloseModalAndLevelChars", "Bandit1Skill1LevelUp");
            GameObject bandit = GameObject.Find("Bandit1");
            return (bandit.GetComponent<Stats>().Damage, bandit.GetComponent<BanditSkills>().GetSkill(0).Cooldown);
        }

        [Fact]
        public void TheDailyRewardIsCollectedOnceADayAndAnAdDoublesIt()
        {
            Menu();
            // The first collection gives day 1: +100 coins, the second consumable icon, and one
            // kill-half item; the collect button then hides.
            Click("Render");
            Assert.Equal(new[] { "Day 1", "+100 Coins", "100" }, new[] { TextOf("DailyRewardDayText"), TextOf("CoinsRewardText"), TextOf("Coins") });
            Assert.Equal(new[] { false, true, false }, new[] { Shown("Consumable1Icon"), Shown("Consumable2Icon"), Shown("Consumable3Icon") });
            Assert.Equal(1, ConsumablesRepository.Amount(ConsumablesRepository.KillHalfKey));
            Assert.False(Shown("Render"));

            // The ad doubles the reward: 100 becomes 200 coins and the kill-half count goes from 1
            // to 2.
            Click("WatchAdButtonClicked");
            Assert.Equal(new[] { "+200 Coins", "200" }, new[] { TextOf("CoinsRewardText"), TextOf("Coins") });
            Assert.True(Shown("Consumables2X"));
            Assert.False(Shown("WatchAdButtonClicked"));
            Assert.Equal(2, ConsumablesRepository.Amount(ConsumablesRepository.KillHalfKey));
            Assert.Contains("dailyRewardCollected", Events);
            Assert.Contains("dailyRewardAdWatched", Events);
            Click("HideDailyUiModal");

            Restart();
            // Coming back the same day shows no daily reward UI.
            Assert.False(Shown("DailyUI"));
            Assert.Equal("200", TextOf("Coins"));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void TheDailyRewardGrowsDayByDayAndStartsAgainAfterAMissedDay()
        {
            Menu();
            // Index 1 with a collection time from yesterday, stored as ticks in a string, makes
            // today day 2: +200 coins and two consumable icons.
            PlayerPrefs.SetInt("dailyRewardIndex", 1);
            PlayerPrefs.SetString("dailyRewardCollected", DateTime.Now.AddDays(-1).Ticks.ToString());
            Restart();
            Click("Render");
            Assert.Equal(new[] { "Day 2", "+200 Coins" }, new[] { TextOf("DailyRewardDayText"), TextOf("CoinsRewardText") });
            Assert.Equal(new[] { false, true, true }, new[] { Shown("Consumable1Icon"), Shown("Consumable2Icon"), Shown("Consumable3Icon") });

            // A last collection three days ago breaks the streak, so the reward starts again at
            // day 1.
            PlayerPrefs.SetString("dailyRewardCollected", DateTime.Now.AddDays(-3).Ticks.ToString());
            Restart();
            Click("Render");
            Assert.Equal("Day 1", TextOf("DailyRewardDayText"));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void AFailedAdShowsTheErrorAndGivesTheConsolationCoins()
        {
            Menu();
            Click("Render");
            // The next ad is made to fail before its button is pressed.
            Heyzap.HZIncentivizedAd.FailNextAd();
            Click("WatchAdButtonClicked");
            Assert.True(Shown("AdErrorText"));
            Assert.False(Shown("Consumables2X"));
            // The reward text stays +100 and the kill-half count stays 1, but the balance still
            // grows from 100 to 200, so the failure adds 100 coins.
            Assert.Equal(new[] { "+100 Coins", "200" }, new[] { TextOf("CoinsRewardText"), TextOf("Coins") });
            Assert.Equal(200, PlayerPrefs.GetInt("coins"));
            Assert.Equal(1, ConsumablesRepository.Amount(ConsumablesRepository.KillHalfKey));
            Assert.Contains("rewardedAdFailed", Events);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void CreditsSlideInAndGoBackByButtonOrEscape()
        {
            Menu();
            Click("showCredits");
            Assert.False(Shown("MenuView"));
            // Four seconds lets the credits slide finish; the camera then sits below -8, and after
            // the way back it is at 0 again.
            EngineHost.Run(4f);
            Assert.True(Shown("CreditsViewObject"));
            Assert.True(CameraX < -8f);
            Assert.Contains("creditsButtonClicked", Events);
            Click("hideCredits");
            EngineHost.Run(4f);
            Assert.True(Shown("MenuView"));
            Assert.Equal(0f, CameraX);

            Click("showCredits");
            EngineHost.Run(4f);
            // Escape in the credits goes back to the menu rather than quitting.
            _player.Execute("key Escape");
            EngineHost.Run(4f);
            Assert.True(Shown("MenuView"));
            Assert.False(Shown("CreditsViewObject"));
            Assert.False(EngineHost.QuitRequested);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void SoundTurnsOffAndOnAndIsKept()
        {
            Menu();
            Click("TurnOff");
            // Turning sound off sets AudioListener.volume to 0; the restart shows it is kept, and
            // turning it on again restores 1.
            Assert.Equal(0f, AudioListener.volume);
            Assert.True(Shown("TurnOn"));
            Assert.False(Shown("TurnOff"));
            Restart();
            Assert.Equal(0f, AudioListener.volume);
            Click("TurnOn");
            Assert.Equal(1f, AudioListener.volume);
            Assert.True(Shown("TurnOff"));
            Restart();
            Assert.Equal(1f, AudioListener.volume);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void ExitQuitsByButtonOrByEscapeOnTheMenu()
        {
            Menu();
            Click("Exit");
            Assert.True(EngineHost.QuitRequested);

            // The Escape half starts from a new Menu call, which boots again.
            Menu();
            _player.Execute("key Escape");
            Assert.True(EngineHost.QuitRequested);
            Assert.Empty(EngineHost.Errors);
        }
    }
}
