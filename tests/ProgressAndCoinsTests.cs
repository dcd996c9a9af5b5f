/*
 * Checks the stored rules behind the start screen without playing a game. These are map unlocking
 * through GameProgressManager, the difficulty setting, and CoinManager's counting and end-of-game
 * multiplier. The rules live in PlayerPrefs and static members, so the constructor resets
 * EngineHost before every test. Parallel test runs are turned off for the whole assembly so that
 * no two tests touch that state at once. Rebuilding the manager with LoadProgress shows what has
 * survived in storage.
 */
using Game;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>The start screen's stored rules: map progress, difficulty and the coin rules of a game.</summary>
    public class ProgressAndCoinsTests
    {
        public ProgressAndCoinsTests()
        {
            // xUnit builds a new instance per test, so this reset runs before each one.
            EngineHost.Reset();
        }

        private static GameProgressManager LoadProgress(out GameProgressRepository repository)
        {
            GameProgressManager manager = null;
            // The manager is added inside EngineHost.Build, and its repository is read from the
            // same game object afterwards.
            EngineHost.Build(() => manager = new GameObject("GameProgress").AddComponent<GameProgressManager>());
            repository = manager.GetComponent<GameProgressRepository>();
            return manager;
        }

        [Fact]
        public void DefeatingEachBossUnlocksTheNextMapInOrderUpToTheEndlessMode()
        {
            // A fresh store: only the Necromancer map is open, and nothing is flagged new.
            GameProgressManager manager = LoadProgress(out GameProgressRepository repository);
            Assert.Equal(GameProgressRepository.Unlocked, repository.NecromancerStatus);
            Assert.Equal(GameProgressRepository.Locked, repository.ZombieLordStatus);
            Assert.Equal(GameProgressRepository.Locked, repository.EndlessModeStatus);
            Assert.Equal(GameProgressManager.NoneNewUnlocked, manager.GetNewUnlocked());

            // Each boss's defeat paired with the map key it must flag as newly unlocked, in unlock
            // order.
            var order = new (System.Action<GameProgressManager> defeat, string next)[]
            {
                (m => m.NecromancerDefeated(), GameProgressRepository.ZombieLordKey),
                (m => m.ZombieLordDefeated(), GameProgressRepository.WildZombieHoundKey),
                (m => m.WildZombieHoundDefeated(), GameProgressRepository.ArmoredSkeletonKey),
                (m => m.ArmoredSkeletonDefeated(), GameProgressRepository.SkeletonKingKey),
                (m => m.SkeletonKingDefeated(), GameProgressRepository.EndlessModeKey),
            };
            foreach (var step in order)
            {
                step.defeat(manager);
                Assert.Equal(step.next, manager.GetNewUnlocked());
                // Reloading shows the new-unlocked flag is stored, not only held by the old
                // manager.
                manager = LoadProgress(out repository);
                Assert.Equal(step.next, manager.GetNewUnlocked());
                // MakeUnlocked clears the flag; the next reload finds the map stored as Unlocked
                // under its key.
                manager.MakeUnlocked(step.next);
                Assert.Equal(GameProgressManager.NoneNewUnlocked, manager.GetNewUnlocked());
                manager = LoadProgress(out repository);
                Assert.Equal(GameProgressRepository.Unlocked, PlayerPrefs.GetInt(step.next));
            }
            Assert.Equal(GameProgressManager.NoneNewUnlocked, manager.GetNewUnlocked());
        }

        [Fact]
        public void DefeatingABossAgainDoesNotLockOrRenewItsUnlockedMap()
        {
            GameProgressManager manager = LoadProgress(out _);
            manager.NecromancerDefeated();
            manager.MakeUnlocked(GameProgressRepository.ZombieLordKey);
            manager = LoadProgress(out _);
            // A second Necromancer defeat after Zombie Lord is unlocked leaves it Unlocked and
            // flags nothing new.
            manager.NecromancerDefeated();
            manager = LoadProgress(out GameProgressRepository repository);
            Assert.Equal(GameProgressRepository.Unlocked, repository.ZombieLordStatus);
            Assert.Equal(GameProgressManager.NoneNewUnlocked, manager.GetNewUnlocked());
        }

        [Fact]
        public void DifficultyIsEasyByDefaultAndTheChoiceIsKept()
        {
            GameDifficultiesService.Init();
            Assert.Equal(GameDifficultiesService.EASY, GameDifficultiesService.Current);
            GameDifficultiesService.ChangeToHard();
            GameDifficultiesService.ChangeToEasy();
            GameDifficultiesService.ChangeToNormal();
            // After three changes, Init reads back the last one, Normal, from the difficulty key.
            GameDifficultiesService.Init();
            Assert.Equal(GameDifficultiesService.NORMAL, GameDifficultiesService.Current);
            Assert.Equal(GameDifficultiesService.NORMAL, PlayerPrefs.GetString("difficulty"));
        }

        [Theory]
        [InlineData(GameDifficultiesService.EASY, 50)]
        [InlineData(GameDifficultiesService.NORMAL, 100)]
        [InlineData(GameDifficultiesService.HARD, 200)]
        public void EndGameMultipliesTheCoinsByTheDifficulty(string difficulty, int banked)
        {
            // With 100 coins, EndGame leaves 50 on easy, 100 on normal and 200 on hard: half, once
            // and twice.
            PlayerPrefs.SetString("difficulty", difficulty);
            GameDifficultiesService.Init();
            CoinManager.ResetCount();
            CoinManager.CheckRewardMultiplier();
            CoinManager.IncreaseCount(100);
            CoinManager.EndGame();
            Assert.Equal(banked, CoinManager.getCoinCount);
        }

        [Fact]
        public void CoinsNeverFallBelowZeroAndTheHighestCountIsKept()
        {
            CoinManager.ResetCount();
            CoinManager.IncreaseCount(150);
            CoinManager.DecreaseCount(40);
            Assert.Equal(110, CoinManager.getCoinCount);
            // 150 minus 40 leaves 110; taking 500 stops at 0 rather than going negative.
            CoinManager.DecreaseCount(500);
            Assert.Equal(0, CoinManager.getCoinCount);
            CoinManager.IncreaseCount(20);
            // After adding 20 the count is 20, yet the highest count kept is still 150.
            Assert.Equal(150, CoinManager.getMaxCoinsCount);
        }
    }
}
