using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Example.Scenery;

namespace Example
{
    /// <summary>The four bandits on the carriage (weapons, skills, skill helpers, animator) and the bottom panel that casts their skills.
    /// Which bandit carries what follows the skills: RequireWeapon + Slot keys in BanditSkills, TutorialGameManager's bandit3 and bandit4.</summary>
    public static class Bandits
    {
        /// <summary>Makes bandit1..bandit4 under the bandits container. Run inside a scene builder: WeaponSlot equips in Awake.
        /// BanditExperience registers with the scene's ExperienceManager, which must already stand.</summary>
        public static GameObject[] Build(Transform container)
        {
            var experience = UnityEngine.Object.FindObjectOfType<ExperienceManager>();

            // 1: sniper rifle and crossbow; pistol shot, mortar, headshot (rifle) or explosive shot (crossbow), blue arrows.
            GameObject b1 = Body("Bandit1", container, -1.2f, experience, true);
            Script<SniperRifle>(b1).defaultWeapon = true;
            Script<Crossbow>(b1);
            Script<Pistol>(b1);
            Script<PistolShotSkill>(b1);
            MortarSkill mortar = Script<MortarSkill>(b1);
            mortar.explosionPlace = DragHelper(b1);
            mortar.trajectoryPresentation = Trajectory(b1);
            Script<HeadshotSkill>(b1);
            Script<ExplosiveShotSkill>(b1);
            Script<BlueArrowsSkill>(b1).blueArrowsSpawnLine = Add<BlueArrowsSpawnLine>("Blue Arrows Spawn Line", b1.transform, 2f, 7f).With(l => { l.xLength = 12f; l.yLength = 1f; });
            Animate(b1,
                Loop("PistolShot", .15f, "PistolShooting", At(.1f, "OnPistolShotAnimationTrigger")),
                Loop("Mortar", .5f, "MortarReady"),
                Cast("MortarShoot", .5f, At(.2f, "onMortarAnimationTrigger")),
                Cast("Headshot", 1f, At(.6f, "onHeadshotAnimationTrigger")),
                Cast("ExplosiveShot", .8f, At(.5f, "onExplosiveShotAnimationTrigger")),
                Cast("BlueArrows", 1.2f, At(.6f, "OnBlueArrowsAnimationTrigger")));

            // 2: AK-47 and M4; fast bow, pierce bow, plasma gun, air strike.
            GameObject b2 = Body("Bandit2", container, -.4f, experience, true);
            Script<Ak47>(b2).defaultWeapon = true;
            Script<M4>(b2);
            Script<FastBow>(b2);
            Script<PlasmaGun>(b2);
            Script<FastBowShotSkill>(b2);
            Script<PierceBowShotSkill>(b2).pierceArrowPositionHelper = Helper<SkillPositionHelper>("Pierce Arrow Position", b2, 1f, 0f);
            Script<PlasmaGunSkill>(b2);
            Script<AirStrikeSkill>(b2).airStrikeHitArea = Add<AirStrikeHitArea>("Air Strike Hit Area", b2.transform, 2f, -2.5f).With(a => { a.heightToSky = 8f; a.xLength = 14f; a.yLength = 2f; });
            Animate(b2,
                WeaponIdle(2, "OnFastBowIdleReset"),
                WeaponIdle(3, "OnPlasmaGunIdleReset"),
                Loop("PierceShotCharge", .5f, "PierceShotReady"),
                Cast("PierceShotShoot", .4f),
                Cast("AirStrike", 1f, At(.5f, "OnAirStrikeAnimationTrigger")));

            // 3: shotgun and MP40; flamethrower, minigun, sword, flying hammer.
            GameObject b3 = Body("Bandit3", container, .4f, experience, true);
            Script<Shotgun>(b3).defaultWeapon = true;
            Script<MP40>(b3);
            Script<Sword>(b3);
            Script<FlamethrowerSkill>(b3).flamethrowerFireObject = Obj("Flamethrower Fire", b3.transform, 1f, 0f);
            Script<MinigunSkill>(b3);
            Script<SwordAttackSkill>(b3);
            Script<FlyingHammerSkill>(b3);
            Animate(b3,
                WeaponIdle(2, "OnIdleReset"),
                Loop("Flamethrower", .25f, null, At(.1f, "onFlamethrowerAnimationTrigger")),
                Loop("Minigun", .1f, "MinigunActive", At(.05f, "onMinigunAnimationTrigger")),
                Cast("Hammer", .8f, At(.4f, "OnHammerAnimationTrigger")));

            // 4, the grenadier: launcher and grenades, skills only (their "Grenade" projectile type has no basic attack in Shooter).
            // Launcher: grenade, napalm, cluster grenade, napalm cluster; grenades: grenade, molotov, flashbang, box of grenades.
            // The thrown ones share the launch state: its event casts whichever of them was activated.
            GameObject b4 = Body("Bandit4", container, 1.2f, experience, false);
            Script<Launcher>(b4).defaultWeapon = true;
            Script<Grenade>(b4);
            SkillPositionDragHelper place = DragHelper(b4);
            ThrowTrajectoryPresentation trajectory = Trajectory(b4);
            Script<LaunchGrenadeSkill>(b4).With(s => { s.explosionPlace = place; s.trajectoryPresentation = trajectory; });
            Script<LaunchNapalmSkill>(b4).With(s => { s.explosionPlace = place; s.trajectoryPresentation = trajectory; });
            Script<LaunchClusterGrenadeSkill>(b4).With(s => { s.explosionPlace = place; s.trajectoryPresentation = trajectory; });
            Script<LaunchNapalmClusterUltiSkill>(b4).explosionPlace = place;
            Script<ThrowGrenadeSkill>(b4).With(s => { s.explosionPlace = place; s.trajectoryPresentation = trajectory; });
            Script<ThrowMolotovSkill>(b4).With(s => { s.explosionPlace = place; s.trajectoryPresentation = trajectory; });
            Script<ThrowFlashbangSkill>(b4).With(s => { s.explosionPlace = place; s.trajectoryPresentation = trajectory; });
            Script<BoxOfGrenadesSkill>(b4).explosionPlace = place;
            Animate(b4,
                Cast("Launch", .6f, At(.3f, "OnLaunchAnimationTrigger")),
                Cast("BoxSkill", 1.4f, Enumerable.Range(0, 7).Select(i => At(.2f + i * .15f, "OnBoxOfGrenadesAnimationTrigger")).ToArray()),
                Cast("LaunchUlti", 1.4f, Enumerable.Range(0, 6).Select(i => At(.2f + i * .2f, "OnLaunchNapalmClusterUltiAnimationTrigger")).ToArray()));

            return new[] { b1, b2, b3, b4 };
        }

        /// <summary>A bandit: the scripts every bandit has (shooters also BanditAttack, Shooter, ShootingSound), on layer Bandit,
        /// with its level-up effect and skill background (shown while a skill of his is held).</summary>
        private static GameObject Body(string name, Transform container, float x, ExperienceManager experience, bool shoots)
        {
            GameObject bandit = Obj(name, container, x, .8f);
            bandit.layer = Layers.Bandit;
            bandit.AddComponent<Stats>();
            bandit.AddComponent<Bandit>().Name = name;
            bandit.AddComponent<AudioSource>();
            bandit.AddComponent<FacingDirection>();
            if (shoots)
            {
                bandit.AddComponent<BanditAttack>();
                bandit.AddComponent<Shooter>();
                bandit.AddComponent<ShootingSound>();
            }
            bandit.AddComponent<BanditAnimationQueue>();
            bandit.AddComponent<BanditExperience>().With(e => { e.experienceManager = experience; e.LevelUpEffect = Obj("Level Up Effect", bandit.transform); });
            bandit.AddComponent<WeaponSlot>();
            bandit.AddComponent<BanditSkills>();
            bandit.AddComponent<BanditSkillCooldowns>();
            var background = Hidden("Skill Background", bandit.transform).AddComponent<SkillBackground>();
            background.red = Obj("Red", background.transform);
            background.blue = Obj("Blue", background.transform);
            background.green = Obj("Green", background.transform);
            background.grey = Obj("Grey", background.transform);
            return bandit;
        }

        /// <summary>Adds a script with blank art and sound in its public Sprite and AudioClip fields (icons named after the script).</summary>
        private static T Script<T>(GameObject go) where T : Component
        {
            T script = go.AddComponent<T>();
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.FieldType == typeof(Sprite)) field.SetValue(script, Sprite(typeof(T).Name));
                if (field.FieldType == typeof(AudioClip)) field.SetValue(script, Clip(typeof(T).Name + " " + field.Name));
            }
            return script;
        }

        /// <summary>A skill marker below and ahead of the bandit (the renderer shows it on the skill area while it is used).</summary>
        private static T Helper<T>(string name, GameObject bandit, float x, float y) where T : Component
        {
            GameObject helper = Obj(name, bandit.transform, x, y);
            helper.AddComponent<SpriteRenderer>().sprite = Sprite(name);
            return helper.AddComponent<T>();
        }

        /// <summary>Where a dragged skill lands: on the road in front of the caravan, following the pointer.</summary>
        private static SkillPositionDragHelper DragHelper(GameObject bandit) => Helper<SkillPositionDragHelper>("Explosion Place", bandit, 1.5f, -2f);

        private static ThrowTrajectoryPresentation Trajectory(GameObject bandit)
        {
            var trajectory = Obj("Throw Trajectory", bandit.transform).AddComponent<ThrowTrajectoryPresentation>();
            trajectory.TrajectoryPointPrefeb = Hidden("Trajectory Point", trajectory.transform);
            trajectory.TrajectoryPointPrefeb.AddComponent<SpriteRenderer>().sprite = Sprite("Trajectory Point");
            return trajectory;
        }

        /// <summary>The bandit's animator, added last: idle (trigger Reset), reload (OnReloadAnimationEnd, as WeaponSlot waits for),
        /// and his skills' states. The weapons' "Shoot" trigger has no state: the shot is the Shooter's, the animation only art.</summary>
        private static void Animate(GameObject bandit, params AnimatorState[] states)
        {
            var controller = new RuntimeAnimatorController()
                .AddState("Idle", "Reset", "", 0f)
                .AddState("Reload", "Reload", "", 1f, At(.9f, "OnReloadAnimationEnd"));
            controller.states.AddRange(states);
            bandit.AddComponent<Animator>().runtimeAnimatorController = controller;
        }

        /// <summary>A skill's state (tag Casting, which holds the bandit's other actions), entered by its trigger.</summary>
        private static AnimatorState Cast(string trigger, float length, params AnimationEvent[] events) =>
            new AnimatorState { name = trigger, trigger = trigger, tag = "Casting", length = length, events = events.ToList() };

        /// <summary>A repeating skill state: it loops while the bool parameter holds (or until the Reset trigger when there is none).</summary>
        private static AnimatorState Loop(string trigger, float length, string whileBool, params AnimationEvent[] events)
        {
            AnimatorState state = Cast(trigger, length, events);
            state.loop = true;
            if (whileBool != null) state.when = a => a.GetBool(whileBool);
            return state;
        }

        /// <summary>The idle of a skill's weapon (by AnimationIndex) whose event checks, every quarter second, if its ammo is spent.</summary>
        private static AnimatorState WeaponIdle(int animationIndex, string resetMethod) => new AnimatorState
        {
            name = "Idle " + animationIndex, length = .25f, loop = true,
            when = a => a.GetInteger("AnimationIndex") == animationIndex,
            events = { At(0f, resetMethod) }
        };

        /// <summary>The bottom panel: per bandit a Panel with its weapon (switch, ammo, reload) and four skill slots.
        /// Buttons: BanditNWeapon, BanditNReload, BanditNSkillKHold / Release / LevelUp (N 1-4, K 1-4 = slot K-1).</summary>
        public static void BuildPanel(Transform canvas, GameObject[] bandits)
        {
            for (int i = 0; i < bandits.Length; i++)
            {
                string name = "Bandit" + (i + 1);
                Panel panel = Add<Panel>(name + "Panel", canvas);
                panel.data.bandit = bandits[i];

                Button button = Button(name + "Weapon", panel.transform, null);
                WeaponConnector weapon = button.gameObject.AddComponent<WeaponConnector>();
                weapon.parentPanel = panel;
                weapon.weaponButton = button;
                button.onClick.AddListener(weapon.Activate);
                weapon.weaponImage = Image(name + "WeaponImage", button.transform);
                weapon.weaponAmmoText = Text(name + "Ammo", button.transform);
                weapon.disabledButtonOverlay = Image(name + "WeaponDisabled", button.transform).gameObject;
                weapon.weaponReloadButton = Button(name + "Reload", panel.transform, weapon.Reload).gameObject;
                WeaponNoAmmoColor noAmmo = button.gameObject.AddComponent<WeaponNoAmmoColor>();
                noAmmo.parentPanel = panel;
                noAmmo.element = weapon.weaponImage;
                noAmmo.noAmmoColor = Color.red;

                SkillBackground background = bandits[i].GetComponentInChildren<SkillBackground>();
                UnityAction show = new UnityAction[] { background.EnableRed, background.EnableBlue, background.EnableGreen, background.EnableGrey }[i % 4];
                for (int slot = 0; slot < 4; slot++) SkillSlot(panel, name + "Skill" + (slot + 1), slot, background, show);
            }
        }

        /// <summary>One skill slot: Hold presses the skill (SkillConnector.Hold); Release lets go: HoldLeft casts a click or hold skill,
        /// and the pointer's release (OnGUI MouseUp in the next frame) casts a dragged one where the pointer is.</summary>
        private static void SkillSlot(Panel panel, string name, int slot, SkillBackground background, UnityAction show)
        {
            SkillConnector skill = Add<SkillConnector>(name, panel.transform);
            skill.parentPanel = panel;
            skill.skillIndex = slot;
            skill.skillButton = Button(name + "Hold", skill.transform, () =>
            {
                show();
                skill.Hold();
            });
            skill.skillImage = skill.skillButton.GetComponent<Image>();
            skill.skillCooldownImage = Image(name + "Cooldown", skill.transform);
            Button(name + "Release", skill.transform, () =>
            {
                background.Disable();
                skill.HoldLeft();
                EngineHost.ReleasePointer();
            });
            skill.skillLevelButton = Button(name + "LevelUp", skill.transform, skill.LevelUpSkill).gameObject;
            skill.skillLevelGems = Enumerable.Range(1, 5).Select(gem => Obj(name + "Gem" + gem, skill.transform)).ToArray();
            skill.skillEnhancedBorders = Obj(name + "Enhanced", skill.transform);
            skill.disabledButtonOverlay = Image(name + "Disabled", skill.transform).gameObject;
        }
    }
}
