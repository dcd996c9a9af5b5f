/*
 * Plays scene 1 through the player host to check road encounters, consumables, rewarded ads and
 * golden goblins. Each test starts a game with Game, which writes the consumable stock into
 * PlayerPrefs before loading the necromancer level. Time then moves on in quarter-second slices
 * through RunUntil or Fight. Fight marks each undead in _seen on the first pass that finds it
 * targetable, and kills it on a later pass. Random.InitState is set just before each encounter or
 * ad roll, so the rolled texts and amounts are fixed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Scene 1's encounters on the road, the consumables in a game and for an ad, and the golden goblins.</summary>
    public class EncountersTests : PlayerTest
    {
        /// <summary>
        /// Undead that an earlier Fight pass found targetable. Only these are shot, so a new one
        /// stands for at least a quarter second first.
        /// </summary>
        private readonly HashSet<Stats> _seen = new HashSet<Stats>();
        /// <summary>
        /// Every undead that Fight has shot. A test clears this set before a wave to count what
        /// that wave brought.
        /// </summary>
        private readonly HashSet<Stats> _killed = new HashSet<Stats>();

        private static RewardManager Rewards => UnityEngine.Object.FindObjectOfType<RewardManager>();
        private static CurseManager Curses => UnityEngine.Object.FindObjectOfType<CurseManager>();
        /// <summary>
        /// Live objects on the enemy layer, bosses and untargetable ones included; Fight leaves
        /// those out itself.
        /// </summary>
        private static Stats[] Undead => UnityEngine.Object.FindObjectsOfType<Stats>().Where(s => s.gameObject.layer == Layers.Enemy && !s.isDead).ToArray();

        /// <summary>A necromancer game with these consumables in stock.</summary>
        private void Game(int killAll = 0, int killHalf = 0, int plusCoins = 0)
        {
            _player.Boot();
            // The counts are stored under the repository's keys before the scene loads. They
            // default to zero, so a plain Game() starts with no stock.
            PlayerPrefs.SetInt(ConsumablesRepository.KillAllKey, killAll);
            PlayerPrefs.SetInt(ConsumablesRepository.KillHalfKey, killHalf);
            PlayerPrefs.SetInt(ConsumablesRepository.CoinsKey, plusCoins);
            GameLevelManager.setLevelType(GameLevelManager.NECROMANCER_LEVEL);
            EngineHost.LoadScene(Player.GameScene);
        }

        /// <summary>The bandits shoot each of the undead dead a moment after it stands (bosses aside).</summary>
        private void Fight(float seconds)
        {
            // Each pass is a quarter second, so Fight(.5f) makes two passes and Fight(.25f) one.
            for (float t = 0; t < seconds; t += .25f)
            {
                foreach (Stats s in Undead)
                {
                    // _seen.Add is true the first time, so an undead that has just become
                    // targetable is skipped once and shot on the next pass. Bosses are never shot
                    // here.
                    if (s.Boss || !s.isTargetable || _seen.Add(s)) continue;
                    _killed.Add(s);
                    // Health + 1 damage from bandit1 kills in a single hit.
                    ActivateAction.Hit(s.gameObject, s.Health + 1, ReferenceManager.bandit1);
                }
                // Run converts seconds to frames by fixedDeltaTime. With 0.02, for example, .25 /
                // 0.02 = 12.5, which rounds up to 13 frames.
                EngineHost.Run(.25f);
            }
        }

        /// <summary>Fights the wave to its end, then goes on: the temporary boosts end and the caravan moves on.</summary>
        private void ClearWave()
        {
            // This allows at most 120 half-second fights, a minute of game time. Continue is
            // clicked afterwards whether or not the modal appeared.
            for (int i = 0; i < 120 && !Shown("Continue Modal"); i++) Fight(.5f);
            Click("Continue");
        }

        /// <summary>Runs the game (fighting too, if asked) until it comes to that, or fails after that long.</summary>
        private void RunUntil(Func<bool> done, float seconds, bool fight = false)
        {
            // done is checked before each slice, so a condition that already holds costs no time.
            // The Assert after the loop reports a timeout.
            for (float t = 0; t < seconds && !done(); t += .25f)
            {
                if (fight) Fight(.25f);
                else EngineHost.Run(.25f);
            }
            Assert.True(done());
        }

        /// <summary>Wave 1 cleared, the caravan moves on and meets the crypt; the roll of the encounter is seeded.</summary>
        private void MeetTheCrypt(int seed)
        {
            Game();
            RunUntil(() => ReferenceManager.waveManager.GetWaveNumber() == 1, 8f);
            ClearWave();
            RunUntil(() => Shown("Encounter Modal"), 6f);
            // The seed is set after the modal appears and before Accept, so the reward and curse
            // rolled on Accept depend only on it. The tests use seeds 6 and 203.
            UnityEngine.Random.InitState(seed);
        }

        [Fact]
        public void FromWave1OnACryptOnTheRoadOpensTheModalItsRewardPaysAndItsCurseAddsEnemies()
        {
            Game();
            // The first move passes a crypt before wave 1: no encounter.
            RunUntil(() => ReferenceManager.waveManager.GetWaveNumber() == 1, 8f);
            // The view is 2 × orthographicSize high and that height × width / height wide. The
            // background must have scrolled more than one view width to the left.
            Assert.True(GameObject.Find("Background").transform.position.x < -2f * Camera.main.orthographicSize * Screen.width / Screen.height);
            Assert.False(Shown("Encounter Modal"));

            ClearWave();
            RunUntil(() => Shown("Encounter Modal"), 6f);
            Assert.Equal(1, ReferenceManager.waveManager.GetWaveNumber());
            Assert.Equal("Crypt", TextOf("Encounter Object Name"));
            Assert.Equal("Enter", TextOf("Accept Button Text"));
            Assert.Equal("", TextOf("Encounter Reward"));

            // With seed 9 the roll gives the 53 coins and the four-zombie curse asserted below.
            UnityEngine.Random.InitState(9);
            int coins = CoinManager.getCoinCount;
            Click("AcceptButtonClick");
            Assert.Equal("You found 53 coins", TextOf("Encounter Reward"));
            Assert.Equal(coins + 53, CoinManager.getCoinCount);
            Assert.Equal("4 more zombies come in the next fight", TextOf("Encounter Curse"));
            Assert.False(Shown("AcceptButtonClick"));
            Click("LeaveButtonClick");
            Assert.False(Shown("Encounter Modal"));

            // Wave 2 (one of each kind, by its roll) brings the 4 zombies too.
            _killed.Clear();
            ClearWave();
            // Five zombies are counted: one from the wave's own roll and four from the curse.
            Assert.Equal(5, _killed.Count(s => s.name == "Zombie(Clone)"));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void TemporaryBoostsOfARewardAndACurseLastTheNextFightOnly()
        {
            MeetTheCrypt(6);
            Click("AcceptButtonClick");
            Assert.Equal("Bandit3: +20% pierce chance in the next fight", TextOf("Encounter Reward"));
            Assert.Equal("The undead are faster in the next fight", TextOf("Encounter Curse"));
            Click("LeaveButtonClick");
            Stats bandit3 = ReferenceManager.bandit3.GetComponent<Stats>();
            // +20% is stored as 0.2 and compared to 3 decimals.
            Assert.Equal(.2f, bandit3.BoostPierceChance, 3);
            RunUntil(() => Undead.Length > 0, 8f);
            Assert.All(Undead, s => Assert.Equal(30f, s.BoostSpeed));

            ClearWave();
            // Once the wave is over, both temporary boosts are back to zero: bandit3's pierce
            // chance and the global speed boost.
            Assert.Equal(0f, bandit3.BoostPierceChance);
            Assert.Equal(0f, ReferenceManager.statsGlobalBooster.Speed);
            Assert.Equal(5, Rewards.temporaryBoostRewards.Count);
            Assert.Equal(4, Curses.temporaryBoostCurses.Count);
            RunUntil(() => Undead.Length > 0, 8f);
            Assert.All(Undead, s => Assert.Equal(0f, s.BoostSpeed));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void AnEnhancedSkillAndTougherUndeadLastTheLevelAndLeaveTheirPools()
        {
            MeetTheCrypt(203);
            Click("AcceptButtonClick");
            Assert.Equal("A gem: Air Strike is enhanced till the end of the level", TextOf("Encounter Reward"));
            Assert.Equal("The undead are tougher till the end of the level", TextOf("Encounter Curse"));
            Click("LeaveButtonClick");
            Assert.True(ReferenceManager.bandit2.GetComponent<AirStrikeSkill>().IsEnhanced);
            // The rewards and curses that were used have left their pools: 3 enhanced-skill
            // rewards and 1 stats curse remain.
            Assert.Equal(3, Rewards.enhancedSkillRewards.Count);
            Assert.Single(Curses.additionalStatsCurses);

            ClearWave();
            Assert.True(ReferenceManager.bandit2.GetComponent<AirStrikeSkill>().IsEnhanced);
            RunUntil(() => Undead.Length > 0, 8f);
            // Every undead of the next wave still has AdditionalHealth 2, so the curse outlives
            // the wave.
            Assert.All(Undead, s => Assert.Equal(2, s.AdditionalHealth));
            Assert.Empty(EngineHost.Errors);
        }

        /// <summary>
        /// Live enemies within 10 units of the origin. A cast of zero distance only tests the
        /// circle itself.
        /// </summary>
        private static Stats[] InReach() => Physics2D.CircleCastAll(Vector2.zero, 10f, Vector2.left, 0f, 1 << Layers.Enemy)
            .Select(h => h.transform.GetComponent<Stats>()).Where(s => !s.isDead).ToArray();

        /// <summary>
        /// Reads the three stock labels in the same order as Game's arguments: kill all, kill half,
        /// plus coins.
        /// </summary>
        private static string[] Counts() => new[] { "Kill All Count", "Kill Half Count", "Plus Coins Count" }.Select(TextOf).ToArray();

        [Fact]
        public void EachConsumableIsUsedFromItsButtonAndWhatIsLeftIsKeptForTheNextGame()
        {
            Game(killAll: 1, killHalf: 1, plusCoins: 2);
            // Waits for at least 8 undead in reach, so that Kill Half has a count worth halving.
            RunUntil(() => InReach().Length >= 8, 20f);
            Click("Consumables");
            Assert.Equal(new[] { "1", "1", "2" }, Counts());

            int undead = InReach().Length;
            Assert.All(InReach(), s => Assert.True(s.isTargetable));
            Click("Kill Half");
            // Half, rounded either way. With 8 in reach, 3 to 4 are left; with 9, 4 to 5.
            Assert.InRange(InReach().Length, (undead - 1) / 2, (undead + 1) / 2);
            Click("Kill All");
            Assert.Empty(InReach());
            int coins = CoinManager.getCoinCount;
            Click("Plus Coins");
            Assert.Equal(coins + 200, CoinManager.getCoinCount);
            Assert.Equal(new[] { "0", "0", "1" }, Counts());
            // With its count at 0, Kill All is not interactable, and _player.Click returns this
            // message instead of clicking.
            Assert.Equal("button Kill All is not interactable\n", _player.Click("Kill All"));

            // The undead rob the carriage of its last coins: game over, and the stock left is kept.
            ActivateAction.Hit(ReferenceManager.carriage, CoinManager.getCoinCount, null);
            RunUntil(() => Shown("Game Over Menu"), 1f);
            // Amount reads each stored count back. Only the unused Plus Coins is left.
            Assert.Equal(new[] { 0, 0, 1 }, new[] { ConsumablesRepository.KillAllKey, ConsumablesRepository.KillHalfKey, ConsumablesRepository.CoinsKey }.Select(ConsumablesRepository.Amount));
            // Loading the scene again and stepping one frame shows that the saved counts come back
            // in a new game.
            EngineHost.LoadScene(Player.GameScene);
            EngineHost.Step();
            Click("Consumables");
            Assert.Equal(new[] { "0", "0", "1" }, Counts());
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void AnAdGivesAFreeConsumableWhenTheTimerAllowsAndAFailedAdNone()
        {
            Game();
            EngineHost.Run(.5f);
            Click("Consumables");
            Assert.True(Shown("WatchAdButtonClicked"));
            Assert.False(Shown("Time Left"));

            // The next ad fails, so it gives no consumable and shows Ad Error.
            Heyzap.HZIncentivizedAd.FailNextAd();
            Click("WatchAdButtonClicked");
            Assert.True(Shown("Ad Error"));
            Assert.Equal(new[] { "0", "0", "0" }, Counts());
            // Closing and reopening the menu refreshes it. After a failed ad the watch button is
            // still offered.
            Click("CloseConsumablesMenu", "Consumables");
            Assert.True(Shown("WatchAdButtonClicked"));

            // With seed 1 the ad's reward is the first consumable, so only its icon shows and its
            // count becomes 1.
            UnityEngine.Random.InitState(1);
            Click("WatchAdButtonClicked");
            Assert.Equal(new[] { true, false, false, false }, new[] { "Consumable1Icon", "Consumable2Icon", "Consumable3Icon", "Ad Error" }.Select(Shown));
            Assert.Equal(new[] { "1", "0", "0" }, Counts());
            // The failed ad's event comes before the shown ad's event.
            Assert.Equal(new[] { "rewardedAdFailed", "rewardedAdShowed" }, EngineHost.AnalyticsEvents.Select(e => e.name).Where(n => n.StartsWith("rewardedAd")));

            // Next: the time left till the next ad, which counts down (the clock is moved on 14 minutes, then 1 more).
            Click("CloseConsumablesMenu", "Consumables");
            Assert.False(Shown("WatchAdButtonClicked"));
            // Just after an ad, 14 or 15 whole minutes remain, depending on rounding and the time
            // that has passed.
            Assert.Matches("^1[45]:[0-5][0-9]$", TextOf("Time Left"));
            // Moves the stored last-ad time ("rAd", in ticks) back by m minutes, as if that much
            // time had passed.
            Action<int> minutesPass = m => PlayerPrefs.SetString("rAd", (long.Parse(PlayerPrefs.GetString("rAd")) - TimeSpan.FromMinutes(m).Ticks).ToString());
            minutesPass(14);
            Click("CloseConsumablesMenu", "Consumables");
            // After 14 minutes, 00:xx or 01:xx is left.
            Assert.Matches("^0[01]:[0-5][0-9]$", TextOf("Time Left"));
            minutesPass(1);
            Click("CloseConsumablesMenu", "Consumables");
            // After 15 minutes the wait is over and the watch button shows again.
            Assert.True(Shown("WatchAdButtonClicked"));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void GoldenGoblinsRunForTheDroppedCoinAndTheKingsCrownAndPayThemBackWhenShot()
        {
            Game();
            EngineHost.Run(.5f);
            int coins = CoinManager.getCoinCount;
            // An undead's blow knocks 5 coins out of the carriage; the Skeleton King's crown falls where he dies.
            ActivateAction.Hit(ReferenceManager.carriage, 5, null);
            // The crown drops at x = 7. The goblins appear beyond x = 13, so both have to run to
            // their prize.
            Crown.CreateCrown(new Vector3(7f, -1.5f));
            Assert.Equal(coins - 5, CoinManager.getCoinCount);
            // Both goblins must appear within half a second of the coin and the crown.
            RunUntil(() => Shown("Golden Goblin(Clone)") && Shown("Golden Goblin King(Clone)"), .5f);
            Stats goblin = GameObject.Find("Golden Goblin(Clone)").GetComponent<Stats>();
            Stats king = GameObject.Find("Golden Goblin King(Clone)").GetComponent<Stats>();
            Assert.True(goblin.transform.position.x > 13f && king.transform.position.x > 13f);
            // On their way to the prize, neither goblin can be hit.
            Assert.False(goblin.isTargetable || king.isTargetable);

            // The goblin takes the coin and runs back with it, within the bandits' reach: their shot wins the coin back.
            RunUntil(() => !Shown("Coin(Clone)"), 10f);
            Assert.True(goblin.isTargetable);
            // No Fight here: the game's own bandit shots kill the goblin within 3 seconds, and the
            // coin count is back to where it was before the blow.
            RunUntil(() => goblin.isDead, 3f);
            Assert.Equal(coins, CoinManager.getCoinCount);

            // The king takes the crown and tries it on: a while later he can be shot, for the crown's 10 coins.
            RunUntil(() => !Shown("Crown(Clone)"), 10f, fight: true);
            Assert.False(king.isTargetable);
            RunUntil(() => king.isTargetable, 4.5f, fight: true);
            coins = CoinManager.getCoinCount;
            // A hit for the king's whole health pays the crown's 10 coins at once.
            ActivateAction.Hit(king.gameObject, king.Health, ReferenceManager.bandit1);
            Assert.Equal(coins + 10, CoinManager.getCoinCount);
            Assert.Empty(EngineHost.Errors);
        }
    }
}
