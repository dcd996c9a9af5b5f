/*
 * Builds the start scene's whole object tree in code: the menu canvas and its modals, the map
 * canvas with its boss, endless, tutorial and practice entries, and an animated backdrop. Build
 * first creates the shared managers and repositories (coins, upgrades, progress, consumables, ads,
 * level selection, scene loading), then hands those same instances to every panel that reads or
 * changes them. That way all panels update one coin count and one progress store. The private
 * helpers at the end bundle repeated patterns: a text that starts hidden, a priced buy button,
 * show and hide buttons, a map modal, a level-start button, and the animated figures.
 */
using Character.Bandit;
using Consumables.UI;
using Game;
using Game.UI.NewModeUnlockedModal;
using Game.UI.StartScreen;
using Game.UI.StartScreen.CharactersModal;
using Game.UI.StartScreen.EndlessMode;
using Game.UI.StartScreen.Policy;
using Game.UI.StartScreen.ShopModal;
using UnityEngine;
using UnityEngine.Events;
using static Example.Scenery;
using UIButton = UnityEngine.UI.Button;
using UIImage = UnityEngine.UI.Image;

namespace Example
{
    /// <summary>
    /// Scene 0: the start screen. The menu (policy, daily reward, shop, characters, credits, sound, exit), the map
    /// (bosses, endless mode, tutorials, practice, difficulty) and the moving scenery behind them.
    /// Panels that a script hides in its Awake are saved hidden, as their Awake would leave them.
    /// </summary>
    public static class StartScreen
    {
        /// <summary>
        /// Order matters: any object wired into a field must exist before that line. For example,
        /// coinsCount is created on the menu canvas before the daily reward, shop and characters
        /// panels receive it. The two cameras are kept apart so that LevelSelectorMapView can
        /// switch between the menu view and the map view.
        /// </summary>
        public static void Build()
        {
            GameObject mainCamera = Obj("Main Camera");
            mainCamera.tag = "MainCamera";
            Camera menuCamera = mainCamera.AddComponent<Camera>();
            MoveCameraForCreditsView moveCamera = mainCamera.AddComponent<MoveCameraForCreditsView>();
            Camera mapCamera = Add<Camera>("Map Camera");

            SoundManager sound = Add<SoundManager>("SoundManager");
            CoinsRepository coins = Add<CoinsRepository>("CoinsRepository");
            BanditsUpgradeRepository upgrades = Add<BanditsUpgradeRepository>("BanditsUpgradeRepository");
            upgrades.CoinsRepository = coins;
            GameProgressManager progress = Add<GameProgressManager>("GameProgress");
            // No line here adds a GameProgressRepository, so this picks up whichever one the
            // GameProgress object already has after Add. MapGameProgressManager and
            // CheckModeEndless both get this one instance below.
            GameProgressRepository progressRepository = progress.GetComponent<GameProgressRepository>();
            ConsumablesManagerForStartMenu consumables = Add<ConsumablesManagerForStartMenu>("Consumables");
            // The shop's consumables component sits on the same Consumables object as the menu's
            // consumables manager. The daily reward gets the manager, while the shop gets this
            // component.
            ConsumablesForStartMenuShop shopConsumables = consumables.gameObject.AddComponent<ConsumablesForStartMenuShop>();
            AdsManager ads = Add<AdsManager>("AdsManager");
            DailyRewardManager daily = Add<DailyRewardManager>("DailyReward");
            // The daily reward's repository is put next to its manager rather than handed over
            // through a field.
            daily.gameObject.AddComponent<DailyRewardRepository>();
            GameLevelSelector levels = Add<GameLevelSelector>("GameLevelSelector");
            LoadOnClick load = Add<LoadOnClick>("LoadOnClick");
            // The loading image is a text child of LoadOnClick that starts inactive, as HiddenText
            // sets it.
            load.loadingImage = HiddenText("LoadingImage", load.transform, "Loading...");
            LevelSelectorMapView mapView = Add<LevelSelectorMapView>("LevelSelectorMapView");

            // The menu canvas, which follows the main camera.
            GameObject menuCanvas = Obj("MenuCanvas");
            Transform canvas = menuCanvas.transform;
            // The camera mover gets the menu canvas, and it is the same MoveCameraForCreditsView
            // instance that CreditsView and StartingScreenManager receive later.
            moveCamera.CanvasObject = menuCanvas;
            // This full-canvas loading text starts inactive and is handed to StartingScreenManager
            // near the end of Build.
            GameObject loadingScreen = HiddenText("LoadingScreen", canvas, "Loading...");
            CollectedCoinsCount coinsCount = Text("Coins", canvas).gameObject.AddComponent<CollectedCoinsCount>();
            daily.CoinsRepository = coins;
            daily.CollectedCoinsCount = coinsCount;
            daily.ConsumablesManagerForStartMenu = consumables;
            daily.AdsManager = ads;

            // The policy modal, its text and its accept button are all children of the Policy
            // object. The modal is passed to Cover further down.
            PolicyAccept policy = Add<PolicyAccept>("Policy", canvas);
            policy.PolicyModal = Hidden("PolicyModal", policy.transform);
            Text("PolicyText", policy.PolicyModal.transform, "Please accept the privacy policy to play.");
            Button("AcceptButtonCliked", policy.PolicyModal.transform, policy.AcceptButtonCliked);

            // Everything below that belongs to the main menu is parented to this view, which
            // starts hidden. CreditsView and StartingScreenManager both hold it.
            GameObject menuView = Hidden("MenuView", canvas);
            Transform menu = menuView.transform;
            Button("ShowMap", menu, mapView.ShowMap);

            DailyUI dailyUi = Add<DailyUI>("DailyUI", menu);
            daily.DailyUiObject = dailyUi.gameObject;
            dailyUi.DailyRewardManager = daily;
            // DailyUI holds the button's GameObject rather than the Button component, because it
            // only needs to turn the object on or off.
            dailyUi.DailyUiButton = Button("Render", dailyUi.transform, dailyUi.Render).gameObject;
            GameObject dailyModal = dailyUi.DailyUiModal = Hidden("DailyUiModal", dailyUi.transform);
            Transform dm = dailyModal.transform;
            dailyUi.DailyRewardDayText = Text("DailyRewardDayText", dm);
            dailyUi.CoinsRewardText = Text("CoinsRewardText", dm);
            // These three "icons" are text placeholders kept as GameObjects. Consumables2X is the
            // "x2" marker.
            dailyUi.Consumable1Icon = Text("Consumable1Icon", dm, "+1 Kill all").gameObject;
            dailyUi.Consumable2Icon = Text("Consumable2Icon", dm, "+1 Kill half").gameObject;
            dailyUi.Consumable3Icon = Text("Consumable3Icon", dm, "+1 Plus coins").gameObject;
            dailyUi.Consumables2X = Text("Consumables2X", dm, "x2").gameObject;
            dailyUi.AdditionalCandles = Image("AdditionalCandles", dm).gameObject;
            dailyUi.WatchAdButton = Button("WatchAdButtonClicked", dm, dailyUi.WatchAdButtonClicked).gameObject;
            // The ad error text starts inactive and lives inside the daily modal next to the
            // watch-ad button.
            dailyUi.AdErrorText = HiddenText("AdErrorText", dm, "The ad could not be shown.");
            // This close button is a child of the modal it hides, so it is only reachable while
            // the modal is open.
            HideButton("HideDailyUiModal", dm, dailyModal);

            GameObject shopModal = Hidden("ShopModal", canvas);
            ShopModalManager shop = shopModal.AddComponent<ShopModalManager>();
            Transform sm = shopModal.transform;
            shop.CollectedCoinsCount = coinsCount;
            shop.CoinsRepository = coins;
            shop.ConsumablesForStartMenuShop = shopConsumables;
            shop.C1Count = Text("C1Count", sm);
            // Each consumable gets two buttons that call the same buy method. The first is stored
            // as BuyC1, and the second, PriceButton, carries the label text ("400 coins") and is
            // stored as BuyC1Text. The price strings are display text only. No line here passes
            // them to the shop as numbers.
            shop.BuyC1 = Button("Buy100Kill", sm, shop.Buy100Kill);
            shop.BuyC1Text = PriceButton("Buy100KillPrice", sm, shop.Buy100Kill, "400 coins");
            shop.C2Count = Text("C2Count", sm);
            shop.BuyC2 = Button("Buy50Kill", sm, shop.Buy50Kill);
            shop.BuyC2Text = PriceButton("Buy50KillPrice", sm, shop.Buy50Kill, "200 coins");
            shop.C3Count = Text("C3Count", sm);
            shop.BuyC3 = Button("BuyPlusCoins", sm, shop.BuyPlusCoins);
            shop.BuyC3Text = PriceButton("BuyPlusCoinsPrice", sm, shop.BuyPlusCoins, "250 coins");
            HideButton("HideShopModal", sm, shopModal);
            ShowButton("ShowShopModal", menu, shopModal);

            GameObject charactersModal = Hidden("CharactersModal", canvas);
            CharactersModalManager characters = charactersModal.AddComponent<CharactersModalManager>();
            CharactersModalUI ui = characters.CharactersModalUi = charactersModal.AddComponent<CharactersModalUI>();
            // The manager and the modal UI share a single BanditsUpgradeRepository, which is also
            // the one wired to CoinsRepository at the top of Build.
            characters.BanditsUpgradeRepository = ui.BanditsUpgradeRepository = upgrades;
            characters.CollectedCoinsCount = coinsCount;
            ui.BanditSelect = Obj("BanditSelect", charactersModal.transform);
            // Builds four stat cards, B1Stats to B4Stats. Object names count from 1, but Index and
            // the SelectCharacter argument count from 0, so card "B3Stats" has Index 2.
            var cards = new CharactersSelectModalSingleCharStats[4];
            for (int i = 0; i < 4; i++)
            {
                // A C# for loop shares one variable i across all iterations, so a lambda that
                // captured i directly would read 4 once the loop ends. Every card would then call
                // SelectCharacter(4). The per-iteration copy makes each card pass its own 0 to 3.
                int index = i;
                string b = "B" + (i + 1);
                CharactersSelectModalSingleCharStats card = cards[i] = Add<CharactersSelectModalSingleCharStats>(b + "Stats", ui.BanditSelect.transform);
                card.Index = i;
                card.BanditsUpgradeRepository = upgrades;
                card.Damage = Text(b + "Damage", card.transform);
                card.Range = Text(b + "Range", card.transform);
                card.SkillsPower = Text(b + "SkillsPower", card.transform);
                Button("SelectCharacter" + i, card.transform, () => characters.SelectCharacter(index));
            }
            // The array order fixes which card goes into which field: cards[0] becomes
            // CharSelectB1Stats, and so on.
            ui.CharSelectB1Stats = cards[0];
            ui.CharSelectB2Stats = cards[1];
            ui.CharSelectB3Stats = cards[2];
            ui.CharSelectB4Stats = cards[3];
            // The detail view for one selected bandit starts hidden under the modal. BanditSelect,
            // the card row, is created with Obj and not hidden.
            ui.BanditSelectedContainer = Hidden("BanditSelectedContainer", charactersModal.transform);
            Transform view = ui.BanditSelectedContainer.transform;
            ui.B1Image = Text("B1Image", view, "Bandit 1").gameObject;
            ui.B2Image = Text("B2Image", view, "Bandit 2").gameObject;
            ui.B3Image = Text("B3Image", view, "Bandit 3").gameObject;
            ui.B4Image = Text("B4Image", view, "Bandit 4").gameObject;
            Button("PreviousCharacter", view, characters.PreviousCharacter);
            Button("NextCharacter", view, characters.NextCharacter);
            ui.DamageText = Text("DamageText", view);
            ui.DamageCost = Text("DamageCost", view);
            ui.BuyDamageButton = Button("BuyDamage", view, characters.BuyDamage);
            // Each stat has a plain buy button and a container button, and both call the same buy
            // method. The UI keeps both components so it can handle them separately.
            ui.BuyDamageButtonContainer = Button("BuyDamageContainer", view, characters.BuyDamage);
            ui.RangeText = Text("RangeText", view);
            ui.RangeCost = Text("RangeCost", view);
            ui.BuyRangeButton = Button("BuyRange", view, characters.BuyRange);
            ui.BuyRangeButtonContainer = Button("BuyRangeContainer", view, characters.BuyRange);
            ui.SkillsPowerText = Text("SkillsPowerText", view);
            ui.SkillsPowerCost = Text("SkillsPowerCost", view);
            ui.BuySkillDamageButton = Button("BuySkillsPower", view, characters.BuySkillsPower);
            ui.BuySkillDamageButtonContainer = Button("BuySkillsPowerContainer", view, characters.BuySkillsPower);
            HideButton("HideCharactersModal", charactersModal.transform, charactersModal);
            ShowButton("ShowCharactersModal", menu, charactersModal);

            CreditsView credits = Add<CreditsView>("Credits", canvas);
            credits.moveCamera = moveCamera;
            credits.menuViewObject = menuView;
            // The credits content starts hidden. CreditsBackButton and the hideCredits button both
            // point back to this CreditsView, while showCredits is placed in the menu.
            credits.creditsViewObject = Hidden("CreditsViewObject", credits.transform);
            credits.creditsViewObject.AddComponent<CreditsBackButton>().CreditsView = credits;
            Text("CreditsText", credits.creditsViewObject.transform, "Caravan of coins. Thanks for playing!");
            Button("hideCredits", credits.creditsViewObject.transform, credits.hideCredits);
            Button("showCredits", menu, credits.showCredits);

            SoundButton soundButton = Add<SoundButton>("Sound", menu);
            soundButton.gameObject.AddComponent<SoundButtonChecker>();
            soundButton.soundManager = sound;
            // The field soundOnButton gets the button that calls TurnOff, and soundOffButton gets
            // the one that calls TurnOn. SoundButtonChecker shares their object.
            soundButton.soundOnButton = Button("TurnOff", soundButton.transform, soundButton.TurnOff).gameObject;
            soundButton.soundOffButton = Button("TurnOn", soundButton.transform, soundButton.TurnOn).gameObject;

            // The Exit button is created with no action so that its listener can target the
            // ExitApplication component added to the button's own object. ExitButton reuses that
            // component and also gets the menu camera.
            UIButton exit = Button("Exit", menu, null);
            ExitApplication exitApplication = exit.gameObject.AddComponent<ExitApplication>();
            exit.onClick.AddListener(exitApplication.Exit);
            ExitButton exitOnEscape = exit.gameObject.AddComponent<ExitButton>();
            exitOnEscape.ExitApplication = exitApplication;
            exitOnEscape.MenuMainCamera = menuCamera;

            // The map canvas, seen through the map camera.
            GameObject mapCanvas = Hidden("MapCanvas");
            Transform map = mapCanvas.transform;
            mapCanvas.AddComponent<MapViewModalsManager>();
            mapView.MenuMainCamera = menuCamera;
            mapView.MapViewCamera = mapCamera;
            mapView.MenuCanvasGO = menuCanvas;
            mapView.MapCanvasGO = mapCanvas;
            Button("BackToMenu", map, mapView.BackToMenu).gameObject.AddComponent<BackButton>().LevelSelectorMapView = mapView;

            StartingScreenDifficultyManager difficulty = Add<StartingScreenDifficultyManager>("Difficulty", map);
            difficulty.DifficultyText = Text("DifficultyText", difficulty.transform);
            difficulty.EasyToggleButton = Button("ToggleEasy", difficulty.transform, difficulty.ToggleEasy);
            difficulty.NormalToggleButton = Button("ToggleNormal", difficulty.transform, difficulty.ToggleNormal);
            difficulty.HardToggleButton = Button("ToggleHard", difficulty.transform, difficulty.ToggleHard);

            // MapModal returns a hidden modal with its own hide button. The NormalGameSelector
            // opens it for whichever boss is picked and fills in its Title.
            GameObject normalModal = MapModal("NormalGameModal", map);
            StartingScreenNormalGameSelector normal = Add<StartingScreenNormalGameSelector>("NormalGameSelector", map);
            normal.GameLevelSelector = levels;
            normal.LoadOnClick = load;
            normal.NormalGameModal = normalModal;
            normal.Title = Text("Title", normalModal.transform);
            Button("StartNormalGame", normalModal.transform, normal.StartNormalGame);
            normal.ClicksBlockingObject = Hidden("ClicksBlocking", map);
            // Each boss gets a Start state of its own length in seconds, for example 1.7 for the
            // Necromancer and 0.6 for the ArmoredSkeleton.
            normal.NecromancerAnimator = Boss("Necromancer", map, 1.7f);
            normal.ZombieLordAnimator = Boss("ZombieLord", map, 1.9f);
            normal.WildZombieHoundAnimator = Boss("WildZombieHound", map, 2.1f);
            normal.ArmoredSkeletonAnimator = Boss("ArmoredSkeleton", map, .6f);
            normal.SkeletonKingAnimator = Boss("SkeletonKing", map, 2.2f);
            MapGameProgressManager mapProgress = Add<MapGameProgressManager>("MapGameProgress", map);
            mapProgress.GameProgressRepository = progressRepository;
            // Only the four later bosses' buttons and images are given to MapGameProgressManager.
            // The Necromancer button is wired to its modal only.
            Button("OpenNecromancerModal", map, normal.OpenNecromancerModal);
            mapProgress.ZombieLordButton = Button("OpenZombieLordModal", map, normal.OpenZombieLordModal);
            mapProgress.WildZombieHoundButton = Button("OpenWildZombieHoundModal", map, normal.OpenWildZombieHoundModal);
            mapProgress.ArmoredSkeletonButton = Button("OpenArmoredSkeletonModal", map, normal.OpenArmoredSkeletonModal);
            mapProgress.SkeletonKingButton = Button("OpenSkeletonKingModal", map, normal.OpenSkeletonKingModal);
            // Each image is read from its button's own object, so a button and its image always
            // refer to the same GameObject.
            mapProgress.ZombieLordImage = mapProgress.ZombieLordButton.GetComponent<UIImage>();
            mapProgress.WildZombieHoundImage = mapProgress.WildZombieHoundButton.GetComponent<UIImage>();
            mapProgress.ArmoredSkeletonImage = mapProgress.ArmoredSkeletonButton.GetComponent<UIImage>();
            mapProgress.SkeletonKingImage = mapProgress.SkeletonKingButton.GetComponent<UIImage>();

            GameObject endlessModal = MapModal("EndlessGameModal", map);
            StartingScreenEndlessGameSelector endless = Add<StartingScreenEndlessGameSelector>("EndlessGameSelector", map);
            endless.GameLevelSelector = levels;
            endless.LoadOnClick = load;
            endless.EndlessGameModal = endlessModal;
            Text("EndlessTitle", endlessModal.transform, "Endless Mode");
            Button("StartEndlessGameMode", endlessModal.transform, endless.StartEndlessGameMode);
            CheckModeEndless checkEndless = Add<CheckModeEndless>("CheckModeEndless", map);
            checkEndless.GameProgressRepository = progressRepository;
            // ShowButton returns the button so that CheckModeEndless can hold the one that opens
            // the endless modal.
            checkEndless.EndlessModeButton = ShowButton("ShowEndlessGameModal", map, endlessModal);

            GameObject tutorials = MapModal("TutorialsModal", map);
            ShowButton("ShowTutorialsModal", map, tutorials);
            // Each tutorial button first calls its GameLevelSelector setter and then LoadScene(1),
            // so the level is chosen before the load starts.
            LevelButton("TutorialBasics", tutorials.transform, levels.setTutorialBasics, load);
            LevelButton("TutorialEnemies", tutorials.transform, levels.setTutorialEnemies, load);
            LevelButton("TutorialSkills", tutorials.transform, levels.setTutorialSkills, load);
            LevelButton("TutorialEncounters", tutorials.transform, levels.setTutorialEncounters, load);
            LevelButton("TutorialConsumables", tutorials.transform, levels.setTutorialConsumables, load);
            // Practice uses the same two-step button, but it sits directly on the map instead of
            // inside the tutorials modal.
            LevelButton("Practice", map, levels.setPracticeMode, load);

            GameObject unlocked = MapModal("NewModeUnlockedModal", map);
            NewModeUnlockedModal unlockedModal = unlocked.AddComponent<NewModeUnlockedModal>();
            unlockedModal.GameProgressManager = progress;
            unlockedModal.ZombieLordImage = Image("ZombieLordImage", unlocked.transform).gameObject;
            unlockedModal.WildZombieHoundImage = Image("WildZombieHoundImage", unlocked.transform).gameObject;
            unlockedModal.ArmoredSkeletonImage = Image("ArmoredSkeletonImage", unlocked.transform).gameObject;
            unlockedModal.SkeletonKingImage = Image("SkeletonKingImage", unlocked.transform).gameObject;
            unlockedModal.EndlessModeImage = Image("EndlessModeImage", unlocked.transform).gameObject;
            unlockedModal.NewModeUnlockedText = Text("NewModeUnlockedText", unlocked.transform);
            // The helper sits on the GameProgress object, not on the modal. It holds both the
            // progress manager and the modal object.
            NewModeUnlockedModalHelper unlockedHelper = progress.gameObject.AddComponent<NewModeUnlockedModalHelper>();
            unlockedHelper.GameProgressManager = progress;
            unlockedHelper.Modal = unlocked;

            StartingScreenManager manager = Add<StartingScreenManager>("StartingScreenManager");
            manager.loadingScreen = loadingScreen;
            manager.LevelSelectorMapView = mapView;
            manager.moveCamera = moveCamera;
            manager.menuView = menuView;
            manager.PolicyAccept = policy;

            // The full-screen modals, from the bottom up, and the map's blocker while a boss's start animation plays.
            Cover(dailyModal);
            Cover(shopModal);
            Cover(charactersModal);
            Cover(policy.PolicyModal);
            // The clicks blocker is covered last of the five, after the modals.
            Cover(normal.ClicksBlockingObject);

            // The scenery behind the menu: a cart on its way, a goblin stealing its coins, a bandit shooting,
            // the Zombie Lord walking in, and candles.
            Transform scenery = Obj("Scenery").transform;
            // Scenery positions are x and y values given to the helpers. The cart starts at (2,
            // -2), and its horses sit at x 3 and 4 under it.
            StartingScreenMovingCart cart = Add<StartingScreenMovingCart>("MovingCart", scenery, 2f, -2f);
            cart.Carriage = Animated("Carriage", cart.transform, "move");
            cart.Horse1 = Animated("Horse1", cart.transform, "walk", 3f);
            cart.Horse2 = Animated("Horse2", cart.transform, "walk", 4f);
            // The goblin starts at x -6 with y -2, as set by Walker, which is the same point as
            // its Grave. Its Cart is the Carriage object, not the cart's mover.
            StartingScreenGoblin goblin = Walker("Goblin", scenery, -6f).AddComponent<StartingScreenGoblin>();
            goblin.Cart = cart.Carriage;
            goblin.Grave = Obj("Grave", scenery, -6f, -2f);
            // The Zombie Lord starts at x 14 and is given an end point at (7, -2).
            ZombieLordStartingScreenMove zombieLord = Walker("ZombieLord", scenery, 14f).AddComponent<ZombieLordStartingScreenMove>();
            zombieLord.endPosition = Obj("ZombieLordEnd", scenery, 7f, -2f);
            StartingScreenShootingBandit bandit = Add<StartingScreenShootingBandit>("ShootingBandit", scenery, 1f, -1f);
            bandit.gameObject.AddComponent<Animator>().runtimeAnimatorController =
                Controller().AddState("Launch", "Launch", "", 1f, At(.3f, "OnLaunchAnimationTrigger"));
            // The trigger name matches the "Launch" state added to this bandit's controller just
            // above.
            bandit.AnimationTrigger = "Launch";
            bandit.AnimationIndex = 1;
            RandomCandles candles = Add<RandomCandles>("Candles", scenery);
            // The three candles sit at x -3, 0 and 3 under the Candles object.
            candles.candles = new[] { Obj("Candle1", candles.transform, -3f), Obj("Candle2", candles.transform, 0f), Obj("Candle3", candles.transform, 3f) };
        }

        /// <summary>
        /// Returns the GameObject rather than the text, since its callers only show or hide it.
        /// SetActive(false) makes it start hidden.
        /// </summary>
        private static GameObject HiddenText(string name, Transform parent, string text)
        {
            GameObject go = Text(name, parent, text).gameObject;
            go.SetActive(false);
            return go;
        }

        /// <summary>
        /// The price label is a child text named after the button plus "Text", for example
        /// "Buy50KillPriceText". The button is returned so the shop can store it.
        /// </summary>
        private static UIButton PriceButton(string name, Transform parent, UnityAction buy, string price)
        {
            UIButton button = Button(name, parent, buy);
            Text(name + "Text", button.transform, price);
            return button;
        }

        /// <summary>
        /// The button is made without an action so its listener can call ShowOnClick.magicClick on
        /// the component added to the button itself. That component holds the target to show.
        /// </summary>
        private static UIButton ShowButton(string name, Transform parent, GameObject target)
        {
            UIButton button = Button(name, parent, null);
            ShowOnClick show = button.gameObject.AddComponent<ShowOnClick>();
            show.showObject = target;
            button.onClick.AddListener(show.magicClick);
            return button;
        }

        /// <summary>
        /// This mirrors ShowButton with HideOnClick.Hide, but returns nothing because no caller
        /// keeps the button.
        /// </summary>
        private static void HideButton(string name, Transform parent, GameObject target)
        {
            UIButton button = Button(name, parent, null);
            HideOnClick hide = button.gameObject.AddComponent<HideOnClick>();
            hide.objectToHide = target;
            button.onClick.AddListener(hide.Hide);
        }

        /// <summary>A map modal: one open at a time, closed by its Hide button.</summary>
        private static GameObject MapModal(string name, Transform map)
        {
            // The hide button is named "Hide" plus the modal name, for example
            // "HideNormalGameModal", and is placed inside the modal it closes.
            GameObject modal = Hidden(name, map);
            modal.AddComponent<MapViewModal>();
            HideButton("Hide" + name, modal.transform, modal);
            return modal;
        }

        /// <summary>A level button's two persistent calls: the GameLevelSelector's setter, then LoadOnClick.LoadScene(1).</summary>
        private static void LevelButton(string name, Transform parent, UnityAction setLevel, LoadOnClick load)
        {
            // The lambda captures the LoadOnClick that is passed in, so every level button loads
            // through the one shared instance.
            Button(name, parent, setLevel).onClick.AddListener(() => load.LoadScene(1));
        }

        /// <summary>A boss on the map, whose Start animation plays before its level loads.</summary>
        private static Animator Boss(string name, Transform map, float startLength)
        {
            // The boss's controller has a single Start state, and startLength sets how long it
            // lasts.
            Animator animator = Add<Animator>(name, map);
            animator.runtimeAnimatorController = Controller().AddState("Start", "Start", "", startLength);
            return animator;
        }

        private static GameObject Animated(string name, Transform parent, string walking, float x = 0f, float y = 0f)
        {
            Animator animator = Add<Animator>(name, parent, x, y);
            // The single Walk state depends on the bool parameter named by walking ("move", "walk"
            // or "Move"). x and y position the figure under its parent and default to 0.
            animator.runtimeAnimatorController = Controller().AddConditionState("Walk", "", a => a.GetBool(walking));
            return animator.gameObject;
        }

        /// <summary>A figure that walks to its EnemyTarget (GoToTarget), as the enemies do.</summary>
        private static GameObject Walker(string name, Transform parent, float x)
        {
            // Every walker stands at y -2 and walks on the "Move" bool. A kinematic Rigidbody2D is
            // not moved by gravity or forces, which leaves movement to GoToTarget.
            GameObject go = Animated(name, parent, "Move", x, -2f);
            go.AddComponent<Rigidbody2D>().isKinematic = true;
            go.AddComponent<GoToTarget>();
            return go;
        }
    }
}
