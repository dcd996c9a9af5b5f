/*
 * Wires the scene's mode-specific UI: the endless continue title, the pause menu with its help
 * screen, the leave buttons, and the practice and tutorial managers. Modes depends on objects
 * other builders made first: the Consumables Menu under the canvas, the EndlessContinueModal on
 * the game manager, and the tutorial's exitCenterButton. Practice and Tutorial each add their
 * manager to the game object and return it, and Tutorial leaves the exit button without an action
 * so Modes can hook its leave handler there. There are two ways back to the start screen: leave,
 * through the necromancer's animation, and the pause menu's direct load.
 */
using Game.GameTypes.EndlessGame;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Example.Scenery;

namespace Example
{
    /// <summary>Scene 1's modes: the practice modal and buttons, the tutorial's modals, helpers and buttons, the endless
    /// continue modal's title, the pause menu with its help screen, and the buttons that leave a game.</summary>
    public static partial class GameScreen
    {
        /// <summary>Called last in Build, once the modals, the modes and the consumables menu stand.</summary>
        private static void Modes(GameManager gameManager, LoadOnClick loader, Transform canvas, GameObject endGameModal, GameObject gameOverMenu)
        {
            // GetComponent must find an EndlessContinueModal on the game manager's object, and its
            // ModalObject must be set, or reading its transform throws.
            Text("Endless Continue Title", gameManager.GetComponent<EndlessContinueModal>().ModalObject.transform, "Boss defeated! Go on against stronger undead, or leave with your coins?");
            // With a plain name, Transform.Find looks only among the canvas's direct children, so
            // this relies on ConsumablesMenu having made "Consumables Menu" there. If Find returns
            // null, .gameObject throws.
            Pause(canvas, canvas.Find("Consumables Menu").gameObject, gameManager, loader);

            // Leaving from a modal: the Necromancer's loading animation plays; its event loads the start screen (LoadOnClick).
            var necromancer = Add<CustomLoadNecromancer>("Loading Necromancer", canvas);
            // The necromancer holds the loader's object. Its event is placed at 1f within the 1.5f
            // Start state.
            necromancer.gameObjectWithLoad = loader.gameObject;
            necromancer.gameObject.AddComponent<Animator>().runtimeAnimatorController =
                Controller().AddState("Start", "Start", "", 1.5f, At(1f, "onNecromancerAnimationTrigger"));
            // One handler serves three buttons: the end game modal, the game over menu and the
            // tutorial's exit button. EndGame(false) runs first, then TriggerLoad names the start
            // screen scene.
            UnityAction leave = () =>
            {
                gameManager.EndGame(false);
                necromancer.TriggerLoad(Player.StartScreenScene);
            };
            Button("BackToMenu", endGameModal.transform, leave);
            Button("BackToMenu", gameOverMenu.transform, leave);
            // Tutorial created this button with no action, and this is the only listener added
            // here, so Tutorial must run before Modes.
            gameManager.tutorialGameManager.exitCenterButton.GetComponent<Button>().onClick.AddListener(leave);
        }

        /// <summary>The pause button (Escape too, unless the help screen or the consumables menu is open) and the pause
        /// menu: resume, help, and back to the start screen, with time running again.</summary>
        private static void Pause(Transform canvas, GameObject consumablesMenu, GameManager gameManager, LoadOnClick loader)
        {
            // The button is made with no action; listeners are added below, pause first.
            Button button = Button("Pause", canvas, null);
            var pauseButton = button.gameObject.AddComponent<PauseGameButton>();
            // PauseGame isn't added here, so it has to be on the button's object already once
            // PauseGameButton is added; the next line needs it non-null.
            PauseGame pause = button.GetComponent<PauseGame>();
            button.onClick.AddListener(pause.Pause);
            // The pause menu is made under the canvas, beside the pause button rather than inside
            // it.
            pause.PauseMenu = Hidden("Pause Menu", canvas);
            Transform menu = pause.PauseMenu.transform;
            Text("Pause Title", menu, "Paused");
            Button("Resume", menu, pause.Resume);
            // The WaveNumber takes the normal game manager's waveManager as it is now, so that
            // field must be set before Modes runs.
            Text("Wave Number", menu).gameObject.AddComponent<WaveNumber>().waveManager = gameManager.normalGameManager.waveManager;

            // Both references point to objects under the canvas: the consumables menu found in
            // Modes and the help screen made on the next line.
            pauseButton.ConsumablesMenu = consumablesMenu;
            pauseButton.HelpScreen = Hidden("Help Screen", canvas);
            Text("Help Text", pauseButton.HelpScreen.transform, "Tap a portrait to select a bandit, then its skills. Keep the undead off the carriage: each hit costs coins, and goblins steal the dropped ones.");
            // The help screen hides itself through its own HideOnClick, called by the button
            // inside it.
            var hideHelp = pauseButton.HelpScreen.AddComponent<HideOnClick>();
            hideHelp.objectToHide = pauseButton.HelpScreen;
            Button("HideHelpScreen", pauseButton.HelpScreen.transform, hideHelp.Hide);
            // The show button is created with no action and gets two listeners: ShowOnClick's
            // magicClick for the help screen, then the analytics event.
            Button showHelp = Button("ShowHelpScreen", menu, null);
            showHelp.gameObject.AddComponent<ShowOnClick>().showObject = pauseButton.HelpScreen;
            showHelp.onClick.AddListener(showHelp.GetComponent<ShowOnClick>().magicClick);
            showHelp.onClick.AddListener(AnalyticsCustomEvents.HelpButtonClickedEvent);

            // The steps run in this order: Resume first, then the consumables manager's EndGame,
            // then gameManager.EndGame(true), then a direct LoadScene with no necromancer
            // animation. The leave handler passes false instead.
            Button("BackToMenu", menu, () =>
            {
                pause.Resume();
                gameManager.normalGameManager.consumablesManager.EndGame();
                gameManager.EndGame(true);
                loader.LoadScene(Player.StartScreenScene);
            });
        }

        private static PracticeGameManager Practice(GameObject game, Transform canvas, GameObject[] bandits, SpawnManager spawn)
        {
            // The bandits array must hold at least four entries, read by index 0 to 3.
            // GetComponent returns null for any bandit without Stats or BanditExperience, leaving
            // that field null.
            var practice = game.AddComponent<PracticeGameManager>();
            practice.b1Stats = bandits[0].GetComponent<Stats>();
            practice.b2Stats = bandits[1].GetComponent<Stats>();
            practice.b3Stats = bandits[2].GetComponent<Stats>();
            practice.b4Stats = bandits[3].GetComponent<Stats>();
            practice.b1Exp = bandits[0].GetComponent<BanditExperience>();
            practice.b2Exp = bandits[1].GetComponent<BanditExperience>();
            practice.b3Exp = bandits[2].GetComponent<BanditExperience>();
            practice.b4Exp = bandits[3].GetComponent<BanditExperience>();
            practice.spawnManager = spawn;
            practice.practiceModal = Hidden("Practice Modal", canvas);
            Text("Practice Text", practice.practiceModal.transform, "Practice: your bandits reach the top level and the carriage loses no coins. Call zombies or skeletons to try the skills.");
            var hide = practice.practiceModal.AddComponent<HideOnClick>();
            hide.objectToHide = practice.practiceModal;
            Button("CloseModalAndLevelChars", practice.practiceModal.transform, () =>
            {
                // The manager is called first; then the modal hides through its HideOnClick.
                practice.CloseModalAndLevelChars();
                hide.Hide();
            });
            practice.practiceModeButtons = Hidden("Practice Mode Buttons", canvas);
            // Both buttons go into the hidden Practice Mode Buttons container and are also stored
            // on the manager.
            practice.zombiesButton = Button("ZombiesButtonHandler", practice.practiceModeButtons.transform, practice.ZombiesButtonHandler);
            practice.skeletonsButton = Button("SkeletonsButtonHandler", practice.practiceModeButtons.transform, practice.SkeletonsButtonHandler);
            return practice;
        }

        /// <summary>The tutorial modal (title, text, prev and next), the helpers each step shows, and the done modal with
        /// the exit button, which shows at the end when the tutorial modal hides (so it stands outside it).</summary>
        private static TutorialGameManager Tutorial(GameObject game, Transform canvas, SpawnManager spawn)
        {
            // All the modals and helpers start hidden under the canvas, and the manager keeps a
            // reference to each.
            var tutorial = game.AddComponent<TutorialGameManager>();
            tutorial.spawnManager = spawn;
            tutorial.tutorialModal = Hidden("Tutorial Modal", canvas);
            tutorial.titleText = Text("Tutorial Title", tutorial.tutorialModal.transform);
            tutorial.textText = Text("Tutorial Text", tutorial.tutorialModal.transform);
            tutorial.prevButton = Button("PrevButtonClick", tutorial.tutorialModal.transform, tutorial.PrevButtonClick).gameObject;
            tutorial.nextButton = Button("NextButtonClick", tutorial.tutorialModal.transform, tutorial.NextButtonClick).gameObject;
            tutorial.nextButtonText = Text("Next Button Text", tutorial.nextButton.transform, "Next");
            tutorial.tutorialDoneModal = Hidden("Tutorial Done Modal", canvas);
            Text("Tutorial Done Text", tutorial.tutorialDoneModal.transform, "Tutorial completed!");
            // The exit button gets no action here; Modes adds the leave handler to it later.
            tutorial.exitCenterButton = Button("ExitCenterButton", tutorial.tutorialDoneModal.transform, null).gameObject;
            tutorial.basic1Helper = Helper("Basic 1 Helper", canvas, "Bandits' portraits and skills");
            tutorial.basic2Helper = Helper("Basic 2 Helper", canvas, "The undead come from the right");
            tutorial.basic3Helper = Helper("Basic 3 Helper", canvas, "Your coins");
            tutorial.skills1Helper = Helper("Skills 1 Helper", canvas, "The weapon changes the skills");
            tutorial.skills2Helper = Helper("Skills 2 Helper", canvas, "'+' learns a skill");
            tutorial.skills3Helper = Helper("Skills 3 Helper", canvas, "Hold and release skills");
            tutorial.enemies1Helper = Helper("Enemies 1 Helper", canvas, "Skeletons");
            tutorial.enemies2Helper = Helper("Enemies 2 Helper", canvas, "Zombies");
            tutorial.enemies3Helper = Helper("Enemies 3 Helper", canvas, "Skeleton archers");
            tutorial.enemies4Helper = Helper("Enemies 4 Helper", canvas, "Goblins");
            tutorial.consumables1Helper = Helper("Consumables 1 Helper", canvas, "The consumables button");
            return tutorial;
        }

        /// <summary>A tutorial helper: an arrow with a word, pointing at what the step speaks of.</summary>
        private static GameObject Helper(string name, Transform canvas, string text)
        {
            // The helper is hidden under the canvas, with a text child named after it plus "
            // Text", for example "Basic 1 Helper Text".
            GameObject helper = Hidden(name, canvas);
            Text(name + " Text", helper.transform, text);
            return helper;
        }
    }
}
