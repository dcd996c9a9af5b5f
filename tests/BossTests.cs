using System;
using System.Collections.Generic;
using System.Linq;
using Character.Enemy.Boss.Armored_Skeleton;
using Character.Enemy.Boss.Skeleton_King;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The five boss fights, each through scene 1 as the game joins it: the boss wave started, the boss hit as the
    /// bandits' shots hit (their shots clearing its summons every half second), its stages, its coins, the end of the game.</summary>
    public class BossTests
    {
        private readonly HashSet<string> _seen = new HashSet<string>();
        private CoinWatch _coins;
        private List<int> _payments => _coins.payments;
        private readonly List<int> _heals = new List<int>();
        private readonly HashSet<Stats> _inSight = new HashSet<Stats>();
        private Stats _boss;
        private float _nearestToCarriage = float.MaxValue;

        private static BossFightGUI Gui => BossFightGUI.bossFightGUIGameObject.GetComponent<BossFightGUI>();

        private static GameObject EndGameModal => GameObject.Find("Canvas").transform.Find("End Game Modal").gameObject;

        private GameObject StartBossWave(string level, Action<WaveManager> start)
        {
            // Boots a fresh player for each test, because every fact relies on the state it finds
            // there.
            new Example.Player().Boot();
            GameLevelManager.setLevelType(level);
            EngineHost.LoadScene(Example.Player.GameScene);
            start(ReferenceManager.waveManager);
            // One frame after the wave starts is enough for the boss to exist, so it can be looked
            // up by its BossFightGuiController.
            EngineHost.Step();
            _boss = UnityEngine.Object.FindObjectOfType<BossFightGuiController>().GetComponent<Stats>();
            // Made after the boss wave starts, so the watch's starting coin count is the count at
            // that moment.
            _coins = new GameObject("Coin Watch").AddComponent<CoinWatch>();
            return _boss.gameObject;
        }

        /// <summary>The coins paid at once: by a shot, or in a frame, seen after the scripts' updates and coroutines and before
        /// the end of the frame, where the game may end and count the coins for the difficulty.</summary>
        private class CoinWatch : MonoBehaviour
        {
            public readonly List<int> payments = new List<int>();
            /// <summary>
            /// Read when the component is added. Every later gain is measured from this count.
            /// </summary>
            private int _coins = CoinManager.getCoinCount;

            public void LateUpdate()
            {
                // Only a gain of 100 or more counts as a payment. Smaller gains and every loss
                // move the baseline without being recorded.
                if (CoinManager.getCoinCount - _coins >= 100) payments.Add(CoinManager.getCoinCount - _coins);
                _coins = CoinManager.getCoinCount;
            }
        }

        /// <summary>A bandit's shot: it hits what is alive and targetable (Projectile.OnTriggerEnter2D).</summary>
        private void Shoot(GameObject target, int damage)
        {
            // A destroyed target tests false through Unity's overloaded bool, so the shot falls
            // away like a miss.
            Stats stats = target ? target.GetComponent<Stats>() : null;
            if (stats == null || stats.isDead || !stats.isTargetable) return;
            // Banks the gains made so far before the hit, so that a payment made by the hit is
            // recorded on its own.
            _coins.LateUpdate();
            ActivateAction.Hit(target, damage, ReferenceManager.bandit1);
            // The second call records exactly what this hit paid.
            _coins.LateUpdate();
        }

        /// <summary>Runs the fight frame by frame, noting what appears, the coins paid and the boss's heals; every half second
        /// the shots kill the enemies on the road since the last volley (but the boss and the spared).</summary>
        private void Fight(float seconds, Func<GameObject, bool> spare = null)
        {
            // Volleys fall on frame 0 and then every 25th frame. The count restarts with each
            // call, so every Fight call opens with a volley.
            for (int frame = 0; frame < Mathf.RoundToInt(seconds / Time.fixedDeltaTime); frame++)
            {
                if (frame % 25 == 0)
                {
                    // Only root objects count, so a Stats on a child object is never shot here.
                    foreach (Stats s in UnityEngine.Object.FindObjectsOfType<Stats>().Where(s => s.gameObject.layer == Example.Layers.Enemy && s.transform.parent == null))
                    {
                        // The Boss and spare checks run before the Add, so those enemies never
                        // enter _inSight. A new enemy survives its first volley and is shot at the
                        // next one with one more than its health. Enemies that Shoot skips stay in
                        // the set and are tried again.
                        if (!s.Boss && !(spare?.Invoke(s.gameObject) ?? false) && !_inSight.Add(s)) Shoot(s.gameObject, s.Health + 1);
                    }
                }
                // Read before the step, so a rise in health across this one frame is counted as a
                // heal. A destroyed boss reads as 0.
                int health = _boss ? _boss.Health : 0;
                EngineHost.Step();
                foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)) _seen.Add(t.name);
                // Once the boss is destroyed, the frames still step and names are still noted, but
                // heals and position are no longer tracked.
                if (!_boss) continue;
                if (_boss.Health > health) _heals.Add(_boss.Health - health);
                // The least x the boss reached during the whole test. It is never reset.
                _nearestToCarriage = Mathf.Min(_nearestToCarriage, _boss.transform.position.x);
            }
        }

        /// <summary>Fights on till it holds (at most a minute), the shot given hitting each half second.</summary>
        private void Until(Func<bool> holds, Action shoot = null, Func<GameObject, bool> spare = null)
        {
            // Holds is checked before each half second, so a condition that already holds costs no
            // fighting. The limit allows 120 rounds.
            for (float t = 0f; !holds(); t += .5f)
            {
                Assert.True(t < 60f, "it did not happen in a minute of the fight");
                shoot?.Invoke();
                Fight(.5f, spare);
            }
        }

        private void AssertBossBar(string name, int health)
        {
            Assert.True(BossFightGUI.bossFightGUIGameObject.activeSelf);
            Assert.Equal(name, Gui.bossName.text);
            Assert.Equal(health, Gui.bossHealthBar.maxValue);
            // This costs the boss 100 health. The bar must follow that within one frame.
            Shoot(_boss.gameObject, 100);
            EngineHost.Step();
            Assert.Equal(_boss.Health, Gui.bossHealthBar.value);
        }

        private static bool Bloody(GameObject enemy) => enemy.name == "Bloody Zombie Servant(Clone)";

        /// <summary>The wild zombie hound's 2000 damage that brings a bloody servant, while none is out and it isn't eating.</summary>
        private void SummonABloodyServant()
        {
            // The 2000 damage is held back while a servant is out or the hound is stunned, so no
            // second servant is called.
            if (GameObject.Find("Bloody Zombie Servant(Clone)") == null && !_boss.isStunned) Shoot(_boss.gameObject, 2000);
        }

        /// <summary>Shoots the boss till it pays its coins.</summary>
        private void Kill(int coins)
        {
            Until(() => _payments.Contains(coins), () => Shoot(_boss.gameObject, 2000));
            // The boss's payment must be the last one made, with no payment after it.
            Assert.Equal(coins, _payments.Last());
        }

        /// <summary>Once the boss and its summons are gone, the boss wave ends the game: the next map is unlocked.</summary>
        private void AssertTheGameEnds(string nextMap)
        {
            Until(() => EndGameModal.activeSelf);
            Assert.Equal(0, EnemyManager.getEnemyCount);
            // Beyond the enemy count, no object tagged Enemy may still be alive.
            Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<Stats>(), s => s.CompareTag("Enemy") && !s.isDead);
            Assert.Equal(GameProgressRepository.NewUnlocked, PlayerPrefs.GetInt(nextMap));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void TheNecromancerSummonsShootsOpensAPortalDrainsTheCarriageAndPaysFiveHundred()
        {
            GameObject boss = StartBossWave(GameLevelManager.NECROMANCER_LEVEL, w => w.StartNecromancerWave());
            Until(() => !_boss.isDead);
            AssertBossBar("Necromancer", 15000);
            Assert.Contains("Skeleton(Clone)", _seen);
            Assert.Contains("Archer Skeleton(Clone)", _seen);
            Until(() => ReferenceManager.bossSoundsManager.GetComponent<AudioSource>().played.Contains("necromancer shot"));

            // Each 750 damage by turns: a portal; skeletons (also while the portal stands); a drain.
            Until(() => _seen.Contains("Portal(Clone)"), () => Shoot(boss, 750), g => g.name == "Portal(Clone)");
            Assert.False(Gui.interruptBarContainer.activeSelf);
            Until(() => Gui.interruptBarContainer.activeSelf, () => Shoot(boss, 750));
            Assert.True(_boss.isCasting);
            Until(() => _heals.Any());
            Shoot(boss, 1500);
            Fight(.5f);
            Assert.False(Gui.interruptBarContainer.activeSelf);
            Assert.False(_boss.isCasting);
            Kill(500);
            AssertTheGameEnds(GameProgressRepository.ZombieLordKey);
        }

        [Fact]
        public void TheZombieLordGoesThroughHisFourStagesEatingHisLampBeforeHeDiesForAThousand()
        {
            GameObject boss = StartBossWave(GameLevelManager.ZOMBIE_LORD_LEVEL, w => w.StartZombieLordWave());
            ZombieLord lord = boss.GetComponent<ZombieLord>();
            AssertBossBar("Zombie Lord", 20000);

            // 0: zombies come as he walks to his place; 1: there he throws a zombie (he can be hit now) and summons servants.
            Until(() => lord.Stage == 1);
            Assert.Contains("Zombie(Clone)", _seen);
            // Precision 0 rounds both values to whole units, so he must stand within about half a
            // unit of the stage 1 position.
            Assert.Equal(ReferenceManager.zombieLordStage1PositionObject.transform.position.x, boss.transform.position.x, 0);
            Until(() => _seen.Contains("Zombie Servant(Clone)") && _boss.isTargetable);

            // 2: after 10000 damage he throws his lamp, which lights up to summon servants, and goes for the carriage,
            // stunned by each 2500 damage.
            Until(() => lord.Stage == 2, () => Shoot(boss, 1000));
            // Cleared, so the lamp and the servants must appear after stage 2 begins.
            _seen.Clear();
            Until(() => _seen.Contains("Zombie Lord Lamp(Clone)") && _seen.Contains("Zombie Servant(Clone)"));
            Until(() => _boss.isStunned, () => Shoot(boss, 1000));

            // The lamp shot out goes dark, and is counted out once, though he still eats it.
            Stats lamp = GameObject.Find("Zombie Lord Lamp(Clone)").GetComponent<Stats>();
            Until(() => !lamp.isDead);
            Shoot(lamp.gameObject, lamp.Health + 1);

            // Beaten, he pays nothing and goes to eat the lamp: 3, with full health again, summoning for his health.
            Until(() => lord.Stage == 3, () => Shoot(boss, 1000));
            Assert.Empty(_payments);
            Until(() => _boss.isTargetable);
            // The range allows up to 1000 damage taken since he came back to full health.
            Assert.InRange(_boss.Health, 19000, 20000);
            Assert.Null(GameObject.Find("Zombie Lord Lamp(Clone)"));
            _seen.Clear();
            int health = _boss.Health;
            Until(() => _seen.Contains("Zombie Servant(Clone)") && _boss.Health <= health - 750);
            Kill(1000);
            AssertTheGameEnds(GameProgressRepository.WildZombieHoundKey);
        }

        [Fact]
        public void TheWildZombieHoundEatsItsBloodyServantsHowlsTillInterruptedAndRunsAwayBeatenForTwelveHundredFifty()
        {
            GameObject boss = StartBossWave(GameLevelManager.WILD_ZOMBIE_HOUND_LEVEL, w => w.StartWildZombieHoundWave());
            AssertBossBar("Wild Zombie Hound", 30000);
            Until(() => _seen.Contains("Skeleton Hound(Clone)") && boss.GetComponent<EnemyTarget>().isReached);

            // Each 2000 damage a bloody servant comes, which it eats for its health; then it attacks or howls (twice in a row at most).
            Until(() => _seen.Contains("Bloody Zombie Servant(Clone)"), SummonABloodyServant, Bloody);
            // The bloody servant is spared so the hound can eat it. A heal over 500 marks the
            // eating rather than a small heal.
            Until(() => _heals.Any(h => h > 500), spare: Bloody);
            Until(() => Gui.interruptBarContainer.activeSelf, SummonABloodyServant, Bloody);

            // Howling it can't be hit: hounds linked to it come, and a third of what they take hurts it till the howl breaks.
            Assert.False(_boss.isTargetable);
            Until(() => _seen.Contains("Linked Zombie Hound(Clone)") && _seen.Contains("Linked Skeleton Hound(Clone)"));
            int health = _boss.Health;
            Until(() => !Gui.interruptBarContainer.activeSelf, () =>
            {
                // 3000 on each linked hound. A third of that is 1000 to the boss for each hound.
                foreach (var linked in UnityEngine.Object.FindObjectsOfType<Character.Enemy.Boss.Wild_Zombie_Hound.LinkEnemyToBoss>()) Shoot(linked.gameObject, 3000);
            });
            Assert.True(_boss.Health <= health - 2500);
            Until(() => _boss.isTargetable);

            // Beaten, it pays and runs away: the boss wave goes on till it has left.
            Kill(1250);
            Fight(2f);
            Assert.False(EndGameModal.activeSelf);
            Assert.True(boss.transform.position.x > 0f);
            AssertTheGameEnds(GameProgressRepository.ArmoredSkeletonKey);
        }

        [Fact]
        public void TheWildZombieHoundBeatenThroughItsLinkedHoundsWhileHowlingRunsAwayOutOfReach()
        {
            StartBossWave(GameLevelManager.WILD_ZOMBIE_HOUND_LEVEL, w => w.StartWildZombieHoundWave());
            Until(() => Gui.interruptBarContainer.activeSelf, SummonABloodyServant, Bloody);

            // What the linked hounds take beats it while it howls: it pays, the howl breaks, and it leaves untargetable.
            Until(() => _payments.Contains(1250), () =>
            {
                // A third of 4 × health + 4 is more than the boss's health. For example, with 3000
                // health the shot is 12004, and a third of that is 4001. Any one linked hound's
                // share is enough.
                foreach (var linked in UnityEngine.Object.FindObjectsOfType<Character.Enemy.Boss.Wild_Zombie_Hound.LinkEnemyToBoss>()) Shoot(linked.gameObject, 4 * _boss.Health + 4);
            });
            Fight(2f);
            Assert.False(Gui.interruptBarContainer.activeSelf);
            Assert.False(_boss.isTargetable);
            AssertTheGameEnds(GameProgressRepository.ArmoredSkeletonKey);
        }

        [Fact]
        public void TheArmoredSkeletonDropsHisShieldFightsWithHisSwordTakesItBackAtHalfHealthAndPaysFifteenHundred()
        {
            GameObject boss = StartBossWave(GameLevelManager.ARMORED_SKELETON_LEVEL, w => w.StartArmoredSkeletonWave());
            GameObject shield = boss.GetComponent<ArmoredSkeleton>().Shield;
            AssertBossBar("Armored Skeleton", 30000);

            // He walks up, drops his shield on the road and runs at the carriage with his sword.
            Until(() => !shield.activeSelf);
            GameObject dropped = GameObject.Find("Dropped Shield(Clone)");
            Assert.Equal(ReferenceManager.armoredSkeletonShieldDropLocationObject.transform.position, dropped.transform.position);
            Until(() => boss.GetComponent<EnemyTarget>().isReached);
            Assert.Equal(ReferenceManager.carriage, boss.GetComponent<EnemyTarget>().target);

            // At half health he loses his arm, goes back for the shield and comes again behind it, lowering it as he strikes.
            Until(() => shield.activeSelf, () => Shoot(boss, 1000));
            Assert.False(dropped.activeSelf);
            Until(() => !shield.activeSelf);
            Assert.True(boss.transform.position.x < -3f);
            Assert.Contains("Skeleton(Clone)", _seen);
            Kill(1500);
            AssertTheGameEnds(GameProgressRepository.SkeletonKingKey);
        }

        [Fact]
        public void TheSkeletonKingFightsInThreeFormsAndPaysFifteenHundredWhenHisCrownHasFallen()
        {
            GameObject boss = StartBossWave(GameLevelManager.SKELETON_KING_LEVEL, w => w.StartSkeletonKingWave());
            AssertBossBar("Skeleton King", 30000);

            // 1st form: green skeletons, then by turns a drain of the carriage (150 health) or a shot.
            Until(() => _seen.Contains("Green Skeleton(Clone)") && _seen.Contains("SkeletonKingProjectile(Clone)") && _heals.Any());

            // 2nd, at half health: he can't be hit; a shield rises and a wild zombie hound comes, whose lost health heals him.
            Until(() => !_boss.isTargetable, () => Shoot(boss, 2000));
            Func<GameObject, bool> hound = g => g.name == "Wild Zombie Hound 2(Clone)";
            Until(() => _seen.Contains("Wild Zombie Hound 2(Clone)"), spare: hound);
            GameObject summoned = GameObject.Find("Wild Zombie Hound 2(Clone)"), kingShield = GameObject.Find("Skeleton King Shield(Clone)");
            _heals.Clear();
            Until(() => summoned.GetComponent<Stats>().isDead, () => Shoot(summoned, 2000), hound);
            Assert.True(_heals.Sum() >= 4000);
            Until(() => _boss.isTargetable);
            Assert.True(kingShield.GetComponent<SkeletonKingShield>().Shield.activeSelf);

            // 3rd, at half health again: he is gone, and appears to run at the carriage, throw a spear or summon zombies.
            Until(() => !_boss.isTargetable, () => Shoot(boss, 2000));
            Fight(2.5f);
            // Compared with == so that Unity's overloaded equality treats a destroyed object as
            // null. Assert.Null would see only the reference.
            Assert.True(kingShield == null);
            Until(() => _nearestToCarriage < -3f && _seen.Contains("SkeletonKingSpearProjectile(Clone)") && _seen.Contains("Zombie Servant(Clone)"));

            // Beaten, he comes back to die, his crown falls, and he pays.
            Kill(1500);
            AssertTheGameEnds(GameProgressRepository.EndlessModeKey);
            Assert.Contains("Crown(Clone)", _seen);
        }

        [Fact]
        public void AShotAtTheArmoredSkeletonIsStoppedByHisShieldWhichPassesHimNineTenthsOfItsDamage()
        {
            GameObject boss = StartBossWave(GameLevelManager.ARMORED_SKELETON_LEVEL, w => w.StartArmoredSkeletonWave());
            Fight(1f);
            int health = _boss.Health;
            // Fired 4 units behind the boss at a speed of 25, so it reaches him well within the
            // half second that follows.
            Projectile shot = Projectile.CreateProjectile(ReferenceManager.bandit1, new Vector3(boss.transform.position.x - 4f, boss.transform.position.y),
                new Vector2(25f, 0f), 10000, 1, 16f, 0f);
            Fight(.5f);
            Assert.True(shot == null);
            // Nine tenths of 10000 is 9000. The range allows up to 200 more from whatever else
            // happens in that half second.
            Assert.InRange(health - _boss.Health, 9000, 9200);
            Assert.Empty(EngineHost.Errors);
        }
    }
}
