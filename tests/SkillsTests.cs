/*
 * Plays practice games through the bottom panel's buttons to check skills and weapons. It covers
 * casting and cooldowns, the launcher's ammo, levelling by experience, the skill level limit, and
 * weapon switching. Practice builds the scene and, by default, levels the bandits and calls the
 * zombies. Cast turns a road x into a screen pointer position for dragged skills. The helper
 * properties find live enemies, bandits, skills and panel images by name.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The bandits' skills and weapons, played through scene 1's bottom panel as a person does.</summary>
    public class SkillsTests : PlayerTest
    {

        /// <summary>A practice game; levelled: the practice modal's button, which raises each bandit to level 20 with 20 skill points.
        /// With zombies: the 25 rise at x 10-11 by t=15 and walk left; the sniper's five shots are spent by then, and the
        /// zombies stay out of the other guns' reach (x below 0) till t=33, so what hurts them in between is the skills.</summary>
        private void Practice(bool levelled = true, bool zombies = true)
        {
            _player.Boot();
            GameLevelManager.setLevelType(GameLevelManager.PRACTICE_MODE_LEVEL);
            EngineHost.LoadScene(Player.GameScene);
            EngineHost.Step();
            if (levelled) Click("CloseModalAndLevelChars");
            if (zombies) Click("ZombiesButtonHandler");
            EngineHost.Run(.5f);
        }

        /// <summary>Holds the skill's button, drags the pointer to x on the road when given, and lets go.</summary>
        private void Cast(int bandit, int slot, float? x = null)
        {
            // Buttons are named Bandit{n}Skill{slot} plus Hold, Release or LevelUp, and slot
            // counts from 1.
            string skill = "Bandit" + bandit + "Skill" + slot;
            Click(skill + "Hold");
            if (x != null)
            {
                Camera camera = Camera.main;
                // An orthographic view is 2 × orthographicSize units tall, so pixels per unit is
                // the screen height over that: 1080 px at size 5 gives 108.
                float pixelsPerUnit = Screen.height / (2f * camera.orthographicSize);
                // The road x is offset from the camera's x and scaled: with a width of 1920, the
                // camera at 0 and x = 2, the pointer goes to 960 + 216 = 1176, at mid height.
                EngineHost.SetPointer(new Vector3(Screen.width / 2f + (x.Value - camera.transform.position.x) * pixelsPerUnit, Screen.height / 2f));
                EngineHost.Step();
            }
            Click(skill + "Release");
        }

        private static Stats[] LiveEnemies => Object.FindObjectsOfType<Stats>().Where(s => s.CompareTag("Enemy") && !s.isDead).ToArray();
        private static int EnemyHealth => LiveEnemies.Sum(s => s.Health);
        /// <summary>
        /// Min throws on an empty sequence, so callers need at least one live enemy.
        /// </summary>
        private static float Nearest => LiveEnemies.Min(s => s.transform.position.x);
        private static GameObject Bandit(int n) => GameObject.Find("Bandit" + n);
        /// <summary>
        /// GetSkill takes a zero-based index, hence slot - 1.
        /// </summary>
        private static ISkill Skill(int bandit, int slot) => Bandit(bandit).GetComponent<BanditSkills>().GetSkill(slot - 1);
        private static bool Enabled(string name) => GameObject.Find(name).GetComponent<Button>().interactable;
        private static Image ImageOf(string name) => GameObject.Find(name).GetComponent<Image>();

        [Fact]
        public void ACastSkillHitsAndKillsTheEnemiesAndItsImageFillsBackAfterTheCooldown()
        {
            Practice();
            // With Practice's half second this reaches t = 20.5; four casts of 2.5 s end at 30.5,
            // before t = 33.
            EngineHost.Run(20f);
            // Headshot, fast bow shot, sword attack, launched grenade (dragged): one of each bandit's.
            var casts = new (int bandit, int slot, bool dragged)[] { (1, 3, false), (2, 1, false), (3, 3, false), (4, 1, true) };
            foreach (var (bandit, slot, dragged) in casts)
            {
                Click("Bandit" + bandit + "Skill" + slot + "LevelUp");
                int health = EnemyHealth;
                // The launched grenade is dragged to half a unit right of the nearest enemy; the
                // other three need no target.
                Cast(bandit, slot, dragged ? Nearest + .5f : null);
                EngineHost.Run(2.5f);
                Assert.True(EnemyHealth < health, Skill(bandit, slot).Name + " hurt no one");
                // A fill below 1 shows the cooldown has started.
                Assert.True(ImageOf("Bandit" + bandit + "Skill" + slot + "Hold").fillAmount < 1f);
            }
            Assert.True(EnemyManager.getKilledEnemies > 0);

            // Waiting out the longest of the four cooldowns lets every image fill back to 1.
            EngineHost.Run(casts.Max(c => Skill(c.bandit, c.slot).Cooldown));
            foreach (var (bandit, slot, _) in casts)
            {
                Assert.Equal(1f, ImageOf("Bandit" + bandit + "Skill" + slot + "Hold").fillAmount);
                Assert.True(Enabled("Bandit" + bandit + "Skill" + slot + "Hold"));
            }
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void ALauncherSkillCastsOnlyAboveLevelZeroOffCooldownAndWithAGrenadeInTheLauncher()
        {
            Practice(levelled: false, zombies: false);
            Stats stats = Bandit(4).GetComponent<Stats>();
            // At skill level 0, the hold button is refused as not interactable.
            Assert.Equal("button Bandit4Skill1Hold is not interactable\n", _player.Click("Bandit4Skill1Hold"));
            Click("Bandit4Skill1LevelUp");
            Cast(4, 1, 2f);
            EngineHost.Run(1f);
            // One grenade of the launcher's six is spent, and the button stays off through the
            // cooldown.
            Assert.Equal(5, stats.Ammo);
            Assert.False(Enabled("Bandit4Skill1Hold"));

            for (int shot = 0; shot < 5; shot++)
            {
                EngineHost.Run(Skill(4, 1).Cooldown);
                Cast(4, 1, 2f);
                EngineHost.Run(1f);
            }
            EngineHost.Run(Skill(4, 1).Cooldown);
            Assert.Equal(0, stats.Ammo);
            // Five more casts, each after a full cooldown, empty the launcher; off cooldown but
            // empty, the button stays disabled until a reload brings back 6.
            Assert.False(Enabled("Bandit4Skill1Hold"));

            Click("Bandit4Reload");
            EngineHost.Run(1f);
            Assert.Equal(6, stats.Ammo);
            Assert.True(Enabled("Bandit4Skill1Hold"));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void ABanditLevelsUpOnReachingEachThresholdAndByEveryLevelThatOneGainCrosses()
        {
            Practice(levelled: false, zombies: false);
            Stats stats = Bandit(2).GetComponent<Stats>();
            // On easy experience counts twice: 25 shared bring each bandit to 50, the threshold of level 2.
            ReferenceManager.experienceManager.ShareExperience(25);
            Assert.Equal((2, 2), (stats.Level, stats.SkillPoints));
            // 50 more for a kill make 150: past the thresholds of levels 3 (100) and 4 (150) at once.
            ReferenceManager.experienceManager.GiveExperience(Bandit(2), 50);
            Assert.Equal((4, 4), (stats.Level, stats.SkillPoints));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void ASkillPointFromTheBanditsLevelUpLevelsASkillUpAndLightsItsGem()
        {
            Practice(levelled: false);
            Stats stats = Bandit(1).GetComponent<Stats>();
            ISkill pistolShot = Skill(1, 1);
            float cooldown = pistolShot.Cooldown;
            Assert.False(Shown("Bandit1Skill4LevelUp")); // the blue arrows wait for level 4
            // Level 1's single skill point goes to pistol shot, lighting its first gem and leaving
            // no points, so every level-up arrow hides.
            Click("Bandit1Skill1LevelUp");
            Assert.Equal(1, pistolShot.Level);
            Assert.True(Shown("Bandit1Skill1Gem1"));
            Assert.Equal(0, stats.SkillPoints);
            Assert.False(Shown("Bandit1Skill1LevelUp") || Shown("Bandit1Skill2LevelUp"));

            // Up to 60 s for bandit 1 to reach level 2, reloading whenever the button shows so he
            // keeps firing.
            for (int second = 0; second < 60 && stats.Level == 1; second++)
            {
                EngineHost.Run(1f);
                if (Shown("Bandit1Reload")) Click("Bandit1Reload");
            }
            Assert.Equal(2, stats.Level);
            Assert.Equal(1, stats.SkillPoints);
            Assert.False(Shown("Bandit1Skill1Gem2"));
            Click("Bandit1Skill1LevelUp");
            Assert.Equal(2, pistolShot.Level);
            Assert.True(Shown("Bandit1Skill1Gem2"));
            Assert.Equal(cooldown - 1f, pistolShot.Cooldown); // half a second off a level
            Assert.Equal(0, stats.SkillPoints);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void ASkillLevelsUpNoFurtherThanLevelFive()
        {
            Practice(zombies: false);
            Stats stats = Bandit(2).GetComponent<Stats>();
            // Five level-ups spend 5 of the 20 points, leaving 15; at level 5 this skill's arrow
            // hides while slot 2's stays.
            for (int level = 1; level <= 5; level++) Click("Bandit2Skill1LevelUp");
            Assert.Equal(5, Skill(2, 1).Level);
            Assert.True(Shown("Bandit2Skill1Gem5"));
            Assert.Equal(15, stats.SkillPoints);
            Assert.False(Shown("Bandit2Skill1LevelUp"));
            Assert.True(Shown("Bandit2Skill2LevelUp"));
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void TheNextWeaponShowsOnThePanelWithItsAmmoAndSkillsAndReloadsOnlyWhenShort()
        {
            Practice(levelled: false);
            Stats stats = Bandit(1).GetComponent<Stats>();
            Assert.Equal("SniperRifle", ImageOf("Bandit1WeaponImage").sprite.name);
            Assert.Equal("HeadshotSkill", ImageOf("Bandit1Skill3Hold").sprite.name);
            // The crossbow changes the weapon image, the ammo text to 10 and slot 3's skill, while
            // slot 1 keeps pistol shot; at full ammo, reload is hidden.
            Click("Bandit1Weapon");
            EngineHost.Run(.5f);
            Assert.Equal("Crossbow", ImageOf("Bandit1WeaponImage").sprite.name);
            Assert.Equal("10", GameObject.Find("Bandit1Ammo").GetComponent<Text>().text);
            Assert.Equal("ExplosiveShotSkill", ImageOf("Bandit1Skill3Hold").sprite.name);
            Assert.Equal("PistolShotSkill", ImageOf("Bandit1Skill1Hold").sprite.name);
            Assert.False(Shown("Bandit1Reload"));

            EngineHost.Run(20f);
            Assert.True(stats.Ammo < 10);
            Click("Bandit1Reload");
            Assert.True(stats.isReloading);
            while (stats.isReloading) EngineHost.Step(); // he shoots again right after: the zombies are in reach
            Assert.Equal(10, stats.Ammo);
            Click("Bandit1Weapon");
            EngineHost.Run(.5f);
            Assert.Equal("SniperRifle", ImageOf("Bandit1WeaponImage").sprite.name);
            Assert.Equal("HeadshotSkill", ImageOf("Bandit1Skill3Hold").sprite.name);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void NoWeaponSwitchWhileABanditCasts()
        {
            Practice(levelled: false, zombies: false);
            Click("Bandit1Skill3LevelUp");
            Cast(1, 3);
            // At 0.1 s into the headshot, the weapon button refuses; 1 s later, the switch to the
            // crossbow goes through.
            EngineHost.Run(.1f);
            Assert.Equal("button Bandit1Weapon is not interactable\n", _player.Click("Bandit1Weapon"));
            EngineHost.Run(1f);
            Click("Bandit1Weapon");
            Assert.Equal("Crossbow", Bandit(1).GetComponent<WeaponSlot>().currentWeapon.Name);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void TheGrenadierSwitchesToGrenadesAndThrowsEachOfTheirFourSkillsThenSwitchesBack()
        {
            Practice();
            // With Practice's half second this is t = 24; the switch and four 2 s casts end at
            // 32.5, before t = 33.
            EngineHost.Run(23.5f);
            Click("Bandit4Weapon");
            EngineHost.Run(.5f);
            Assert.Equal("Grenade", ImageOf("Bandit4WeaponImage").sprite.name);
            Assert.Equal("1", GameObject.Find("Bandit4Ammo").GetComponent<Text>().text);
            Assert.Equal(new[] { "ThrowGrenadeSkill", "ThrowMolotovSkill", "ThrowFlashbangSkill", "BoxOfGrenadesSkill" },
                Enumerable.Range(1, 4).Select(slot => ImageOf("Bandit4Skill" + slot + "Hold").sprite.name));

            // The molotov last: its fire burns on.
            foreach (int slot in new[] { 1, 3, 4, 2 })
            {
                Click("Bandit4Skill" + slot + "LevelUp");
                int health = EnemyHealth;
                // Box of grenades, slot 4, is cast without a drag; the others land half a unit
                // right of the nearest enemy.
                Cast(4, slot, slot == 4 ? null : Nearest + .5f);
                EngineHost.Run(2f);
                Assert.True(EnemyHealth < health, Skill(4, slot).Name + " hurt no one");
                Assert.True(ImageOf("Bandit4Skill" + slot + "Hold").fillAmount < 1f);
            }

            Click("Bandit4Weapon");
            EngineHost.Run(.5f);
            // Switching back shows the launcher with 6 grenades and its four launch skills.
            Assert.Equal("Launcher", ImageOf("Bandit4WeaponImage").sprite.name);
            Assert.Equal("6", GameObject.Find("Bandit4Ammo").GetComponent<Text>().text);
            Assert.Equal(new[] { "LaunchGrenadeSkill", "LaunchNapalmSkill", "LaunchClusterGrenadeSkill", "LaunchNapalmClusterUltiSkill" },
                Enumerable.Range(1, 4).Select(slot => ImageOf("Bandit4Skill" + slot + "Hold").sprite.name));
            Assert.Empty(EngineHost.Errors);
        }
    }
}
