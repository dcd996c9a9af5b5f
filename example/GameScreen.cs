/*
 * Assembles scene 1, the running game, from code when `Player.Boot` has registered `Build` for it.
 * `Build` creates the managers, the road and spawn points, the caravan with its four bandits, the
 * UI forms and modals, and the game-type managers. It links them through `ReferenceManager` fields
 * and through fields on each manager, so the statics the other scripts read point at this scene's
 * objects. The steps run in order: each later block uses objects made earlier (`canvas`, `waves`,
 * `spawn`, `bandits`, the reward and curse managers). The last step marks the screen-covering
 * panels, which only works once every named panel exists. `Status` reads the running game back
 * through the static counters and `ReferenceManager` for `Player.Screen`.
 */
using System.Collections.Generic;
using System.Linq;
using Character.Bandit;
using Game;
using Game.GameTypes.EndlessGame;
using UnityEngine;
using UnityEngine.UI;
using static Example.Scenery;

namespace Example
{
    /// <summary>Scene 1: the game. The caravan stands at the left, the road runs right, the undead come from the right.</summary>
    public static partial class GameScreen
    {
        public static void Build()
        {
            // ReferenceManager first: its Awake fills the statics that the other scripts read.
            var refs = Add<ReferenceManager>("ReferenceManager");
            GameObject managers = Obj("Managers");
            // All these managers share the one Managers object; the later
            // `BanditsUpgradeRepository` and `LoadOnClick` are added to it too.
            managers.AddComponent<ResourcesManager>();
            managers.AddComponent<CoinManager>();
            managers.AddComponent<EnemyManager>();
            managers.AddComponent<GameLevelManager>();
            managers.AddComponent<GameDurationCounter>();
            managers.AddComponent<AnalyticsCustomEvents>();
            // Only some of the managers are recorded on `ReferenceManager`; the ones added bare
            // above are not reachable through its fields.
            refs._adsManager = managers.AddComponent<AdsManager>();
            refs._experienceManager = managers.AddComponent<ExperienceManager>();
            refs._statsGlobalBooster = managers.AddComponent<StatsGlobalBooster>();
            refs._statsGlobalAdditional = managers.AddComponent<StatsGlobalAdditional>();
            var progress = managers.AddComponent<GameProgressManager>();
            // Five objects with the same sound-manager type, kept apart only by the
            // `ReferenceManager` field that holds each one.
            refs._gameSoundsManager = Add<AudioSourceSoundsManager>("Game Sounds");
            refs._enemySoundsManager = Add<AudioSourceSoundsManager>("Enemy Sounds");
            refs._coinsSoundsManager = Add<AudioSourceSoundsManager>("Coins Sounds");
            refs._bossSoundsManager = Add<AudioSourceSoundsManager>("Boss Sounds");
            refs._explosionsSoundsManager = Add<AudioSourceSoundsManager>("Explosions Sounds");

            // The road: camera, background, ground, and the points where the undead come and go.
            var camera = Add<Camera>("Main Camera", null, 0f, 0f);
            // The MainCamera tag is what makes Unity's `Camera.main` return this camera.
            camera.tag = "MainCamera";
            // At z = -10 the camera sits in front of the 2D scene at z = 0, which it looks at
            // along +z.
            camera.transform.position = new Vector3(0f, 0f, -10f);
            var moveCamera = camera.gameObject.AddComponent<MoveCameraForCreditsView>();
            GameObject canvas = Obj("Canvas");
            moveCamera.CanvasObject = canvas;
            var background = Add<MoveBackground>("Background");
            GameObject ground = Obj("Ground", null, 0f, -4f);
            ground.tag = "Ground";
            // Layer Ground is the only layer besides Enemy that `Layers.Setup` leaves colliding
            // with FallingProjectile, so falling arrows and small explosives land on this
            // collider.
            ground.layer = Layers.Ground;
            // Centred at y = -4 with height 2, the top face is at y = -3; the width of 200 spans x
            // from -100 to 100.
            ground.AddComponent<BoxCollider2D>().size = new Vector2(200f, 2f);
            var movement = Add<MovementManager>("MovementManager");
            movement.moveBackground = background;
            movement.moveCamera = moveCamera;
            movement.trashContainer = Obj("Trash");
            refs._movementManager = movement;
            // The exit points at x = 14 lie to the right of both spawn lines (x = 10 and 11), on
            // the side the undead come from.
            refs._enemyExitPoint = Obj("Enemy Exit Point", null, 14f, -1.5f);
            refs._enemyExitPoint.AddComponent<EnemyExitPoint>();
            refs._exitPointForBosses = Obj("Exit Point For Bosses", null, 14f, -1f);
            refs._zombieLordStage1PositionObject = Obj("Zombie Lord Stage 1 Position", null, 5f, -1f);
            refs._armoredSkeletonShieldDropLocationObject = Obj("Armored Skeleton Shield Drop Location", null, 3f, -2f);

            var spawn = Add<SpawnManager>("SpawnManager");
            // The lines stand at the far right, while the three points (x = 4.5 to 7.5) lie
            // between them and the caravan at x = -6.
            spawn.spawnLines = new[] { Line("Spawn Line 1", 10f, -3f), Line("Spawn Line 2", 11f, -3.2f) };
            spawn.spawnPoints = new[] { Point("Spawn Point 1", 4.5f, -1.5f), Point("Spawn Point 2", 6f, -2.5f), Point("Spawn Point 3", 7.5f, -2f) };
            // `Enemies` and `Bosses` are filled by `Prefabs.Register` and `Bosses.Register`, which
            // `Player.Boot` calls before loading any scene, so these fields are already set when
            // this runs.
            spawn.zombie = Enemies.zombie;
            spawn.skeleton = Enemies.skeleton;
            spawn.archerSkeleton = Enemies.archerSkeleton;
            spawn.skeletonHound = Enemies.skeletonHound;
            spawn.zombieHound = Enemies.zombieHound;
            spawn.greenSkeleton = Enemies.greenSkeleton;
            spawn.greenSkeletonArcher = Enemies.greenSkeletonArcher;
            spawn.zombieServant = Enemies.zombieServant;
            spawn.zombieGiant = Enemies.zombieGiant;
            spawn.portal = Enemies.portal;
            spawn.portalGreenSkeletons = Enemies.portalGreenSkeletons;
            spawn.portalGreenSkeletonArchers = Enemies.portalGreenSkeletonArchers;
            refs._spawnManager = spawn;
            var waves = Add<WaveManager>("WaveManager");
            waves.necromancer = Bosses.necromancer;
            waves.zombieLord = Bosses.zombieLord;
            waves.wildZombieHound = Bosses.wildZombieHound;
            waves.armoredSkeleton = Bosses.armoredSkeleton;
            waves.skeletonKing = Bosses.skeletonKing;
            // These two boss parts go on the SpawnManager, not on the WaveManager that holds the
            // bosses themselves.
            spawn.skeletonKingShield = Bosses.skeletonKingShield;
            spawn.wildZombieHound2Summoned = Bosses.wildZombieHound2Summoned;
            refs._waveManager = waves;

            // The caravan: carriage, horses and the bandits on it.
            GameObject caravan = Obj("Caravan", null, -6f, -1.5f);
            GameObject carriage = Obj("Carriage", caravan.transform);
            // Layer Cart is the only one that Projectile Back shots collide with, so this box is
            // what the undead's shots hit.
            carriage.layer = Layers.Cart;
            var cart = carriage.AddComponent<Carriage>();
            cart.hitSound = Clip("carriage hit");
            carriage.AddComponent<Animator>().runtimeAnimatorController = Controller()
                .AddConditionState("Move", "Moving", a => a.GetBool("move"));
            carriage.AddComponent<BoxCollider2D>().size = new Vector2(3f, 2f);
            // Kinematic, the body is not moved by gravity or by the shots that strike it.
            carriage.AddComponent<Rigidbody2D>().isKinematic = true;
            refs._carriage = carriage;
            GameObject banditsContainer = Obj("Bandits", caravan.transform);
            var carriageMovement = caravan.AddComponent<CarriageMovement>();
            carriageMovement.carriage = carriage;
            // Horses are children of the caravan at local x = 2 and 2.8, which puts them at world
            // x = -4 and -3.2, ahead of the carriage on the road side.
            carriageMovement.horse1 = Horse("Horse 1", caravan.transform, 2f);
            carriageMovement.horse2 = Horse("Horse 2", caravan.transform, 2.8f);
            carriageMovement.banditsContainer = banditsContainer;
            carriageMovement.moveBackground = background;
            GameObject[] bandits = Bandits.Build(banditsContainer.transform);
            // Four slots are read here and below, so `Bandits.Build` must return at least four
            // objects.
            refs._bandit1 = bandits[0];
            refs._bandit2 = bandits[1];
            refs._bandit3 = bandits[2];
            refs._bandit4 = bandits[3];
            // The upgrades bought on the start screen, which each bandit's Stats take at Start.
            var upgrades = managers.AddComponent<BanditsUpgradeRepository>();
            // One repository is shared by all bandits; each reader's `Index` is set to the
            // bandit's position `i` in the array.
            for (int i = 0; i < bandits.Length; i++) bandits[i].AddComponent<UseStatsBanditUpgrades>().With(u => { u.BanditsUpgradeRepository = upgrades; u.Index = i; });
            Bandits.BuildPanel(canvas.transform, bandits);

            // The screen: wave form, modals between waves, at the end and at game over.
            var waveForm = new GameObject("New Wave Form", typeof(RectTransform)).AddComponent<NewWaveForm>();
            // `SetParent` with `false` keeps the form's local layout instead of preserving its
            // world position.
            waveForm.transform.SetParent(canvas.transform, false);
            waveForm.waveText = Text("New Wave Text", waveForm.transform);
            waveForm.waveManager = waves;
            // The form starts inactive; both the normal and the endless managers hold it as
            // `newWaveForm`.
            waveForm.gameObject.SetActive(false);
            var bossFight = new GameObject("Boss Fight GUI", typeof(RectTransform)).AddComponent<BossFightGUI>();
            bossFight.transform.SetParent(canvas.transform, false);
            bossFight.bossName = Text("Boss Name", bossFight.transform);
            bossFight.bossHealthBar = Slider("Boss Health Bar", bossFight.transform);
            bossFight.interruptBarContainer = Obj("Interrupt Bar Container", bossFight.transform);
            bossFight.interruptBar = Slider("Interrupt Bar", bossFight.interruptBarContainer.transform);
            GameObject continueModal = Hidden("Continue Modal", canvas.transform);
            Text("Continue Title", continueModal.transform, "Wave cleared");
            var hideContinue = continueModal.AddComponent<HideOnClick>();
            // The modal's own `HideOnClick` is what the Continue button calls, so pressing it
            // hides the modal itself.
            hideContinue.objectToHide = continueModal;
            Button("Continue", continueModal.transform, hideContinue.Hide);

            var loader = managers.AddComponent<LoadOnClick>();
            loader.loadingImage = Hidden("Loading Image", canvas.transform);
            GameObject endGameModal = Hidden("End Game Modal", canvas.transform);
            Text("End Game Title", endGameModal.transform, "Victory");
            GameObject gameOverMenu = Hidden("Game Over Menu", canvas.transform);
            Text("Game Over Title", gameOverMenu.transform, "Game over");

            // The game itself, started by its level type.
            GameObject game = Obj("GameManager");
            var gameManager = game.AddComponent<GameManager>();
            gameManager.gameOverMenu = gameOverMenu;
            var rewards = game.AddComponent<RewardManager>();
            // The reward and curse managers start with empty lists rather than null; both managers
            // are then passed to `Encounters`.
            rewards.coinsRewards = new List<Reward>();
            rewards.additionalStatsRewards = new List<Reward>();
            rewards.enhancedSkillRewards = new List<Reward>();
            rewards.temporaryBoostRewards = new List<Reward>();
            var curses = game.AddComponent<CurseManager>();
            curses.enemiesCurses = new List<Curse>();
            curses.additionalStatsCurses = new List<Curse>();
            curses.temporaryBoostCurses = new List<Curse>();
            var boosts = game.AddComponent<BoostsManager>();
            var consumables = game.AddComponent<ConsumablesManager>();
            // Each consumable button carries its effect script and the key it is counted under in
            // `ConsumablesRepository`.
            consumables.Cons1 = ConsumableButton<ConsumableKillAll>("Kill All", canvas.transform, ConsumablesRepository.KillAllKey);
            consumables.Cons2 = ConsumableButton<ConsumableKillHalf>("Kill Half", canvas.transform, ConsumablesRepository.KillHalfKey);
            consumables.Cons3 = ConsumableButton<ConsumableCoins>("Plus Coins", canvas.transform, ConsumablesRepository.CoinsKey);
            Encounters(canvas.transform, carriage, background, camera, rewards, curses, consumables);

            // The normal and endless managers get the same shared managers and forms; only the
            // normal one is given the `GameProgressManager`.
            var normal = game.AddComponent<NormalGameManager>();
            normal.waveManager = waves;
            normal.movementManager = movement;
            normal.rewardManager = rewards;
            normal.curseManager = curses;
            normal.boostsManager = boosts;
            normal.consumablesManager = consumables;
            normal.gameProgressManager = progress;
            normal.newWaveForm = waveForm.gameObject;
            normal.continueModal = continueModal;
            normal.endGameModal = endGameModal;
            gameManager.normalGameManager = normal;

            var endless = game.AddComponent<EndlessGameManager>();
            endless.waveManager = waves;
            endless.movementManager = movement;
            endless.rewardManager = rewards;
            endless.curseManager = curses;
            endless.boostsManager = boosts;
            endless.consumablesManager = consumables;
            endless.newWaveForm = waveForm.gameObject;
            endless.continueModal = continueModal;
            endless.endGameModal = endGameModal;
            gameManager.endlessGameManager = endless;
            var banditLevels = game.AddComponent<BanditLevelForEndless>();
            // Unity's `GetComponent` returns null when the component is absent, so every bandit
            // must already carry `Stats` and `BanditExperience` here.
            banditLevels.b1Stats = bandits[0].GetComponent<Stats>();
            banditLevels.b2Stats = bandits[1].GetComponent<Stats>();
            banditLevels.b3Stats = bandits[2].GetComponent<Stats>();
            banditLevels.b4Stats = bandits[3].GetComponent<Stats>();
            banditLevels.b1Exp = bandits[0].GetComponent<BanditExperience>();
            banditLevels.b2Exp = bandits[1].GetComponent<BanditExperience>();
            banditLevels.b3Exp = bandits[2].GetComponent<BanditExperience>();
            banditLevels.b4Exp = bandits[3].GetComponent<BanditExperience>();
            var endlessContinue = game.AddComponent<EndlessContinueModal>();
            endlessContinue.ModalObject = Hidden("Endless Continue Modal", canvas.transform);
            // These button names are what `Player.Click` matches, so a typed `click
            // ContinueButtonClick` presses the first one.
            Button("ContinueButtonClick", endlessContinue.ModalObject.transform, endlessContinue.ContinueButtonClick);
            Button("ExitButtonClick", endlessContinue.ModalObject.transform, endlessContinue.ExitButtonClick);

            gameManager.practiceGameManager = Practice(game, canvas.transform, bandits, spawn);
            gameManager.tutorialGameManager = Tutorial(game, canvas.transform, spawn);

            // Pausing, and leaving: back to the start screen, which then shows the map.
            Modes(gameManager, loader, canvas.transform, endGameModal, gameOverMenu);

            // The panels that cover the screen, from the bottom up; the continue modal between waves leaves the bandits' panel free.
            foreach (string panel in new[] { "Encounter Modal", "Endless Continue Modal", "End Game Modal", "Game Over Menu", "Consumables Menu", "Pause Menu", "Help Screen" })
            {
                // `Transform.Find` with a plain name searches only the canvas's direct children
                // and returns null when none matches; `.gameObject` would then throw, so every
                // listed panel must exist under the canvas by now.
                Cover(canvas.transform.Find(panel).gameObject);
            }
        }

        private static GameObject Line(string name, float x, float y)
        {
            GameObject line = Obj(name, null, x, y);
            // Each spawn line is given a `yLength` of 2.
            line.AddComponent<SpawnLine>().yLength = 2f;
            return line;
        }

        private static GameObject Point(string name, float x, float y)
        {
            GameObject point = Obj(name, null, x, y);
            point.AddComponent<SpawnPoint>();
            return point;
        }

        private static GameObject Horse(string name, Transform caravan, float x)
        {
            GameObject horse = Obj(name, caravan, x, 0f);
            horse.AddComponent<Animator>().runtimeAnimatorController = Controller()
                .AddConditionState("Walk", "Moving", a => a.GetBool("walk"));
            return horse;
        }

        /// <summary>
        /// Builds a button on the canvas, adds the effect script T beside a `ConsumableButton` on
        /// the same object, and gives it a count text named after it (e.g. "Kill All Count", which
        /// `Player.Screen` lists).
        /// </summary>
        private static ConsumableButton ConsumableButton<T>(string name, Transform canvas, string key) where T : Component
        {
            // The button is made with no callback; `Use` is attached below, after the key and
            // count text are set.
            Button button = Button(name, canvas, null);
            var consumable = button.gameObject.AddComponent<ConsumableButton>();
            button.gameObject.AddComponent<T>();
            consumable.ConsumableKey = key;
            consumable.CountText = Text(name + " Count", button.transform);
            button.onClick.AddListener(consumable.Use);
            return consumable;
        }

        /// <summary>The game's state that the screen shows: coins, live enemies, the wave, and each bandit's weapon icon.</summary>
        public static string Status()
        {
            WaveManager waves = ReferenceManager.waveManager;
            // Outside the game scene no `WaveManager` is recorded, giving "-"; on boss wave 3 this
            // reads "3 (boss)".
            string wave = waves == null ? "-" : waves.GetWaveNumber() + (waves.bossWave ? " (boss)" : "");
            // One entry per active `WeaponConnector`: its panel's bandit name and the current
            // weapon sprite's name, joined by ", ".
            string weapons = string.Join(", ", Object.FindObjectsOfType<WeaponConnector>().Select(w => w.parentPanel.data.bandit.name + " " + w.weaponImage.sprite?.name));
            // `Player.Screen` appends this only when the active scene's build index is
            // `GameScene`.
            return "  coins: " + CoinManager.getCoinCount + "  enemies: " + EnemyManager.getEnemyCount + "  wave: " + wave + "\n  weapons: " + weapons + "\n";
        }
    }
}
