using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    public class BossTests
    {
        private readonly ITestOutputHelper _out;
        public BossTests(ITestOutputHelper output) { _out = output; }

        private static string Enemies() => string.Join(", ", UnityEngine.Object.FindObjectsOfType<Stats>().Where(s => s.CompareTag("Enemy"))
            .GroupBy(s => s.name + (s.isDead ? "†" : "")).Select(g => g.Key + "x" + g.Count()));

        private static GameObject StartBossWave(string level, Action<WaveManager> start, string name)
        {
            new Example.Player().Boot();
            GameLevelManager.setLevelType(level);
            EngineHost.LoadScene(Example.Player.GameScene);
            start(ReferenceManager.waveManager);
            EngineHost.Step();
            return GameObject.Find(name + "(Clone)");
        }

        private static bool Shoot(GameObject target, int damage)
        {
            Stats stats = target.GetComponent<Stats>();
            if (stats.isDead || !stats.isTargetable) return false;
            ActivateAction.Hit(target, damage, ReferenceManager.bandit1);
            return true;
        }

        private static void Fight(float seconds, Func<GameObject, bool> spare = null)
        {
            for (float t = 0; t < seconds; t += .5f)
            {
                foreach (Stats s in UnityEngine.Object.FindObjectsOfType<Stats>())
                {
                    if (s.gameObject.layer == Example.Layers.Enemy && s.transform.root == s.transform && !s.Boss && !(spare?.Invoke(s.gameObject) ?? false))
                        Shoot(s.gameObject, s.Health + 1);
                }
                EngineHost.Run(.5f);
            }
        }

        private static string[] Sounds() => ReferenceManager.bossSoundsManager.GetComponent<AudioSource>().played.ToArray();

        private void Log(GameObject boss, string what = "")
        {
            var st = boss != null ? boss.GetComponent<Stats>() : null;
            var gui = BossFightGUI.bossFightGUIGameObject.GetComponent<BossFightGUI>();
            _out.WriteLine($"{what} t={Time.time:F1} hp={st?.Health} dead={st?.isDead} tgt={st?.isTargetable} cast={st?.isCasting} stun={st?.isStunned} pos={boss?.transform.position.x:F1} anim={(boss != null ? boss.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length.ToString() : "")} coins={CoinManager.getCoinCount} enemies={EnemyManager.getEnemyCount} gui={BossFightGUI.bossFightGUIGameObject.activeSelf}:{gui.bossName.text}:{gui.bossHealthBar.value}/{gui.bossHealthBar.maxValue} int={gui.interruptBarContainer.activeSelf}:{gui.interruptBar.value} | {Enemies()}");
        }

        [Fact]
        public void ExploreZombieLord()
        {
            var boss = StartBossWave(GameLevelManager.ZOMBIE_LORD_LEVEL, w => w.StartZombieLordWave(), "Zombie Lord");
            var zl = boss.GetComponent<ZombieLord>();
            for (int i = 0; i < 14; i++) { Fight(1f); Log(boss, "st" + zl.Stage); }
            for (int i = 0; i < 12; i++) { Shoot(boss, 1000); Fight(1f); Log(boss, "st" + zl.Stage); }
            for (int i = 0; i < 14; i++) { Shoot(boss, 1000); Fight(1f); Log(boss, "st" + zl.Stage + " " + boss.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Stunned")); }
            for (int i = 0; i < 20; i++) { Fight(1f); Log(boss, "st" + zl.Stage); }
            _out.WriteLine(string.Join(",", Sounds()));
            for (int i = 0; i < 30 && boss != null && !boss.GetComponent<Stats>().isDead; i++) { int c = CoinManager.getCoinCount; Shoot(boss, 1000); if (CoinManager.getCoinCount - c != 0) _out.WriteLine("paid " + (CoinManager.getCoinCount - c)); Fight(1f); Log(boss, "st" + zl.Stage); }
            for (int i = 0; i < 12; i++) { Fight(1f); Log(boss); }
            _out.WriteLine("end modal " + GameObject.Find("End Game Modal") + " " + PlayerPrefs.GetInt(GameProgressRepository.WildZombieHoundKey));
            foreach (var e in EngineHost.Errors.Take(10)) _out.WriteLine("ERR " + e);
        }

        [Fact]
        public void ExploreHound()
        {
            var boss = StartBossWave(GameLevelManager.WILD_ZOMBIE_HOUND_LEVEL, w => w.StartWildZombieHoundWave(), "Wild Zombie Hound");
            Func<GameObject, bool> spare = g => g.name.StartsWith("Bloody");
            for (int i = 0; i < 5; i++) { Fight(1f); Log(boss, boss.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("Moving") + ""); }
            for (int round = 0; round < 3; round++)
            {
                Shoot(boss, 2000); Fight(1f, spare); Log(boss, "2000");
                for (int i = 0; i < 8; i++) { Fight(1f, spare); Log(boss, "eat? " + boss.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Howl")); }
                var linked = GameObject.FindObjectsOfType<Character.Enemy.Boss.Wild_Zombie_Hound.LinkEnemyToBoss>();
                _out.WriteLine("linked " + linked.Length);
                if (linked.Length > 0) { Shoot(linked[0].gameObject, 9000); for (int i = 0; i < 4; i++) { Fight(1f); Log(boss, "int"); } }
            }
            _out.WriteLine(string.Join(",", Sounds()));
            for (int i = 0; i < 40 && boss != null && !boss.GetComponent<Stats>().isDead; i++) { int c = CoinManager.getCoinCount; Shoot(boss, 1500); if (CoinManager.getCoinCount - c != 0) _out.WriteLine("paid " + (CoinManager.getCoinCount - c)); Fight(.5f, spare); Log(boss); }
            for (int i = 0; i < 12; i++) { Fight(1f); Log(boss); }
            _out.WriteLine("end modal " + GameObject.Find("End Game Modal") + " " + PlayerPrefs.GetInt(GameProgressRepository.ArmoredSkeletonKey));
            foreach (var e in EngineHost.Errors.Take(10)) _out.WriteLine("ERR " + e);
        }

        [Fact]
        public void ExploreNecromancer()
        {
            var boss = StartBossWave(GameLevelManager.NECROMANCER_LEVEL, w => w.StartNecromancerWave(), "Necromancer");
            for (int i = 0; i < 10; i++) { Fight(1f); Log(boss); }
            for (int k = 0; k < 4; k++)
            {
                Shoot(boss, 750); Fight(2f, g => g.name.StartsWith("Portal")); Log(boss, "hit750");
                if (k == 1) { foreach (var p in GameObject.FindGameObjectsWithTag("Enemy").Where(g => g.name.StartsWith("Portal"))) Shoot(p, 5000); Fight(3f); Log(boss, "portal killed"); }
            }
            Fight(6f); Log(boss, "drain?");
            _out.WriteLine(string.Join(",", Sounds()));
            Shoot(boss, 1600); Fight(1f); Log(boss, "interrupt");
            int c = CoinManager.getCoinCount; Shoot(boss, 20000); _out.WriteLine("paid " + (CoinManager.getCoinCount - c)); Log(boss, "killed");
            for (int i = 0; i < 10; i++) { Fight(1f); Log(boss); }
            _out.WriteLine("end modal " + GameObject.Find("End Game Modal") + " " + PlayerPrefs.GetInt(GameProgressRepository.ZombieLordKey));
            foreach (var e in EngineHost.Errors.Take(10)) _out.WriteLine("ERR " + e);
        }
    }
}
