/*
 * Drives the Necromancer map from the start screen into the game scene and checks how a game runs.
 * It covers the bandits firing unaided in wave one, levelling and the caravan moving between
 * waves, the boss after wave seven with its coin bonus and map unlock, and game over when the
 * coins run out. Each test begins with StartNecromancerMap and then advances time with WaitForWave
 * and ClearWave. Those two poll the wave number and enemy count in bounded loops, so a stuck game
 * fails an assertion instead of hanging. ClearWave spends one kill-all per round, so killAllStock
 * must cover every wave a test clears.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>A normal game on a boss map, played through scene 1 as the start screen starts it.</summary>
    public class GameTests : PlayerTest
    {

        /// <summary>A returning player picks the Necromancer map on the start screen; scene 1 runs its first frames.</summary>
        private void StartNecromancerMap(string difficulty = "Easy", int killAllStock = 0)
        {
            _player.Boot();
            PlayerPrefs.SetString("pp", "a");
            // The kill-all stock is stored before the start screen loads; with the default of
            // zero, ClearWave has none to use.
            PlayerPrefs.SetInt(ConsumablesRepository.KillAllKey, killAllStock);
            EngineHost.LoadScene(Player.StartScreenScene);
            EngineHost.Run(8f);
            Click("ShowMap");
            // Easy needs no toggle; any other value presses Toggle plus that value, such as
            // ToggleNormal.
            if (difficulty != "Easy") Click("Toggle" + difficulty);
            Click("OpenNecromancerModal", "StartNormalGame");
            EngineHost.Run(3f);
            Assert.Equal(Player.GameScene, SceneManager.GetActiveScene().buildIndex);
        }

        private static WaveManager Waves => ReferenceManager.waveManager;
        private static Stats Bandit(int n) => new[] { ReferenceManager.bandit1, ReferenceManager.bandit2, ReferenceManager.bandit3, ReferenceManager.bandit4 }[n - 1].GetComponent<Stats>();

        /// <summary>Runs until the wave of this number has begun (the caravan first moves to the next stage).</summary>
        private static void WaitForWave(int number)
        {
            // Polls in half-second steps, at most 120 of them (60 s of game time), and then
            // asserts, so a wave that never comes fails here.
            for (int i = 0; i < 120 && Waves.GetWaveNumber() < number; i++) EngineHost.Run(.5f);
            Assert.Equal(number, Waves.GetWaveNumber());
        }

        /// <summary>Runs until the wave's enemies are all spawned and gone, using the kill-all consumable as a player would
        /// (who first leaves a crypt met on the way).</summary>
        private void ClearWave()
        {
            // At most 120 rounds of 2 s, each spending one kill-all; it stops once every enemy of
            // the wave has spawned and none is left.
            for (int i = 0; i < 120 && !(Waves.IsAllEnemiesSpawned() && EnemyManager.getEnemyCount <= 0); i++)
            {
                // A crypt's leave button, when up, is pressed before the consumables menu is
                // opened.
                if (Shown("LeaveButtonClick")) Click("LeaveButtonClick");
                Click("Consumables");
                _player.Click("Kill All");
                Click("CloseConsumablesMenu");
                EngineHost.Run(2f);
            }
            Assert.True(EnemyManager.getEnemyCount == 0, GameScreen.Status());
        }

        [Fact]
        public void TheBanditsFightTheFirstWaveOnTheirOwnAndTheCarriagePaysForEveryHit()
        {
            StartNecromancerMap("Normal");
            // Normal starts with 100 coins and wave 0; the Easy game further down starts with 200.
            Assert.Equal(100, CoinManager.getCoinCount);
            Assert.Equal(0, Waves.GetWaveNumber());
            WaitForWave(1);
            Assert.Equal("Wave: 1", GameObject.Find("New Wave Text").GetComponent<UnityEngine.UI.Text>().text);

            // Ten seconds with no input: enemies are alive and some killed, bandits 1 and 4 have
            // gained experience, ammo is spent, and coins have dropped below 100.
            EngineHost.Run(10f);
            Assert.True(EnemyManager.getEnemyCount > 0);
            Assert.True(EnemyManager.getKilledEnemies > 0);
            Assert.True(Bandit(1).Experience > 0 && Bandit(4).Experience > 0);
            Assert.True(Bandit(1).Ammo < 5);
            Assert.True(CoinManager.getCoinCount < 100);
            Assert.NotEmpty(Object.FindObjectsOfType<Coin>());

            Assert.True(Shown("Bandit1Reload"));
            Click("Bandit1Reload");
            EngineHost.Run(1.5f);
            Assert.True(Bandit(1).Ammo > 0);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void KillsLevelTheBanditsUpAndBetweenWavesTheContinueModalWaitsThenTheCaravanMovesOn()
        {
            StartNecromancerMap(killAllStock: 40);
            WaitForWave(1);
            ClearWave();
            Assert.True(Bandit(2).Level > 1 && Bandit(2).SkillPoints > 1);
            EngineHost.Run(5f);
            // Five seconds after the wave, the continue modal is waiting, the wave number is still
            // 1, and waveCompleted has been sent.
            Assert.True(Shown("Continue Modal"));
            Assert.Equal(1, Waves.GetWaveNumber());
            Assert.Contains(EngineHost.AnalyticsEvents, e => e.name == "waveCompleted");
            float background = GameObject.Find("Background").transform.position.x;

            Click("Continue");
            EngineHost.Run(1f);
            Assert.True(ReferenceManager.movementManager.IsMoving);
            Assert.True(GameObject.Find("Main Camera").transform.position.x < 0f);
            Assert.True(GameObject.Find("Carriage").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("Moving"));
            WaitForWave(2);
            Assert.False(ReferenceManager.movementManager.IsMoving);
            // By wave 2 the movement has stopped and the background sits left of its x before the
            // trip.
            Assert.True(GameObject.Find("Background").transform.position.x < background);
            Assert.Equal("Wave: 2", GameObject.Find("New Wave Text").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void AfterWaveSevenTheBossWaveAndItsEndBanksTheCoinsAndUnlocksTheNextMap()
        {
            StartNecromancerMap(killAllStock: 200);
            for (int wave = 1; wave <= 7; wave++)
            {
                WaitForWave(wave);
                Assert.False(Waves.bossWave);
                ClearWave();
                EngineHost.Run(1f);
                Click("Continue");
            }
            for (int i = 0; i < 60 && !Waves.bossWave; i++) EngineHost.Run(.5f);
            Assert.Equal(7, Waves.GetWaveNumber());
            Stats boss = Object.FindObjectOfType<Necromancer>().GetComponent<Stats>();
            // Waits up to 20 s while the boss still counts as dead, so the hit below lands on a
            // live boss.
            for (int i = 0; i < 40 && boss.isDead; i++) EngineHost.Run(.5f);
            int coins = CoinManager.getCoinCount;
            // A hit of Health + 1 kills the boss at once, and the kill adds 500 coins.
            ActivateAction.Hit(boss.gameObject, boss.Health + 1, ReferenceManager.bandit1);
            Assert.Equal(coins + 500, CoinManager.getCoinCount);
            ClearWave();
            EngineHost.Run(1f);
            Assert.True(Shown("End Game Modal"));
            // Ending the game banks at least 1 and at most half the coins plus 50: with 300 before
            // the boss and 800 after, the cap is 450.
            Assert.InRange(CoinManager.getCoinCount, 1, (coins + 500) / 2 + 50);
            Assert.Equal(CoinManager.getCoinCount, PlayerPrefs.GetInt("coins"));
            Assert.Equal(GameProgressRepository.NewUnlocked, PlayerPrefs.GetInt(GameProgressRepository.ZombieLordKey));

            Click("BackToMenu");
            EngineHost.Run(3f);
            Assert.Equal(Player.StartScreenScene, SceneManager.GetActiveScene().buildIndex);
            Assert.True(Shown("MapCanvas"));
            Assert.Equal("New game mode unlocked: Zombie Lord", GameObject.Find("NewModeUnlockedText").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void WhenTheCoinsRunOutTheGameIsOverAndAQuarterOfTheMostCoinsIsBanked()
        {
            StartNecromancerMap();
            Assert.Equal(200, CoinManager.getCoinCount);
            // Waits up to 120 s in 2 s steps for the coins to reach zero; the extra half second
            // lets the game over menu appear.
            for (int i = 0; i < 60 && CoinManager.getCoinCount > 0; i++) EngineHost.Run(2f);
            EngineHost.Run(.5f);
            Assert.True(Shown("Game Over Menu"));
            Assert.Equal("button Bandit1Skill1LevelUp is covered\n", _player.Click("Bandit1Skill1LevelUp"));
            // On Easy, 50 is banked, a quarter of the 200 the game began with.
            Assert.Equal(50, PlayerPrefs.GetInt("coins"));
            Assert.Empty(EngineHost.Errors);
        }
    }
}
