using System.Collections.Generic;
using UnityEngine;
using static Example.Scenery;

namespace Example
{
    /// <summary>Scene 1's encounters (crypts on the road, the encounter modal, the reward and curse assets) and the consumables menu.</summary>
    public static partial class GameScreen
    {
        /// <summary>The tag of the objects on the road that the carriage's EncounterObject meets.</summary>
        private const string InteractableTag = "Interactable Object";

        /// <summary>How many crypts and chapels stand along the road after the first: enough for 25 waves or more.</summary>
        private const int RoadObjects = 25;

        private static GameObject _crypt, _chapel;

        private static void Encounters(Transform canvas, GameObject carriage, MoveBackground background, Camera camera,
            RewardManager rewards, CurseManager curses, ConsumablesManager consumables)
        {
            // The modal: the object met, its image and accept text; taking it rolls a reward (and a curse), leaving closes it.
            GameObject modalObject = Hidden("Encounter Modal", canvas);
            var modal = modalObject.AddComponent<EncounterModal>();
            modal.rewardManager = rewards;
            modal.curseManager = curses;
            modal.objectNameText = Text("Encounter Object Name", modalObject.transform);
            modal.objectImage = Image("Encounter Object Image", modalObject.transform);
            modal.acceptButton = Button("AcceptButtonClick", modalObject.transform, modal.AcceptButtonClick).gameObject;
            modal.acceptButtonText = Text("Accept Button Text", modal.acceptButton.transform);
            modal.rewardText = Text("Encounter Reward", modalObject.transform);
            modal.curseText = Text("Encounter Curse", modalObject.transform);
            Button("LeaveButtonClick", modalObject.transform, modal.LeaveButtonClick);
            carriage.AddComponent<EncounterObject>().encounterModal = modal;

            // The road: crypts lie on the background, which slides left under the caravan at each move (MovementManager):
            // whole screens (MoveCameraForCreditsView.CameraSize), 3 on the first move (before wave 1, when EncounterObject
            // lets nothing happen), then 2 to 4. One crypt stands 2 screens ahead, passed on that first move; then one every
            // 4 screens, so the move after wave 1 meets one, and the later moves one every other move or so.
            // Every third of these is a chapel: a special object, whose reward comes without a curse.
            float screen = camera.orthographicSize * Screen.width / Screen.height;
            float carriageX = carriage.transform.position.x - background.transform.position.x;
            float roadY = carriage.transform.position.y - background.transform.position.y;
            for (int i = 0; i <= RoadObjects; i++)
            {
                GameObject road = Object.Instantiate(i > 0 && i % 3 == 0 ? Chapel() : Crypt(), background.transform);
                road.transform.localPosition = new Vector3(carriageX + screen * (i == 0 ? 2f : 4f * i), roadY);
            }

            rewards.coinsRewards = new List<Reward>
            {
                Asset<CoinsReward>(r => { r.minAmount = 50; r.maxAmount = 101; r.rewardText = "You found {:value} coins"; }),
            };
            rewards.additionalStatsRewards = new List<Reward>
            {
                Asset<AdditionalStatsRewardDamage>(r => { r.damage = 1; r.banditNumber = 1; r.rewardText = "{:name}: +1 damage till the end of the level"; }),
                Asset<AdditionalStatsRewardRange>(r => { r.range = 1f; r.banditNumber = 2; r.rewardText = "{:name}: +1 range till the end of the level"; }),
                Asset<AdditionalStatsRewardAmmo>(r => { r.ammo = 2; r.banditNumber = 3; r.rewardText = "{:name}: +2 ammo till the end of the level"; }),
                Asset<AdditionalStatsRewardPierceChance>(r => { r.pierceChance = .1f; r.banditNumber = 2; r.rewardText = "{:name}: +10% pierce chance till the end of the level"; }),
                Asset<AdditionalStatsRewardProjectileGoThrough>(r => { r.projectileGoThroughCount = 1; r.banditNumber = 1; r.rewardText = "{:name}: shots go through one more enemy till the end of the level"; }),
            };
            rewards.enhancedSkillRewards = new List<Reward>
            {
                Enhanced("HeadshotSkill", 1, "Headshot"),
                Enhanced("AirStrikeSkill", 2, "Air Strike"),
                Enhanced("FlyingHammerSkill", 3, "Flying Hammer"),
                Enhanced("BoxOfGrenadesSkill", 4, "Box of Grenades"),
            };
            rewards.temporaryBoostRewards = new List<Reward>
            {
                Asset<TemporaryBoostRewardDamage>(r => { r.damage = 2; r.banditNumber = 1; r.rewardText = "{:name}: +2 damage in the next fight"; }),
                Asset<TemporaryBoostRewardRange>(r => { r.range = 2f; r.banditNumber = 2; r.rewardText = "{:name}: +2 range in the next fight"; }),
                Asset<TemporaryBoostRewardPierceChance>(r => { r.pierceChance = .2f; r.banditNumber = 3; r.rewardText = "{:name}: +20% pierce chance in the next fight"; }),
                Asset<TemporaryBoostRewardProjectilesCount>(r => { r.projectilesCount = 1; r.banditNumber = 2; r.rewardText = "{:name}: one more shot at a time in the next fight"; }),
                Asset<TemporaryBoostRewardProjectileGoThroughCount>(r => { r.projectileGoThroughCount = 1; r.banditNumber = 3; r.rewardText = "{:name}: shots go through one more enemy in the next fight"; }),
            };
            curses.enemiesCurses = new List<Curse>
            {
                MoreEnemies("Zombie", 3, 6, 0, "zombies"),
                MoreEnemies("Skeleton", 3, 6, 0, "skeletons"),
                MoreEnemies("ArcherSkeleton", 2, 4, 2, "skeleton archers"),
                MoreEnemies("ZombieHound", 2, 4, 3, "zombie hounds"),
                MoreEnemies("ZombieGiant", 1, 2, 5, "zombie giants"),
            };
            curses.additionalStatsCurses = new List<Curse>
            {
                Asset<AdditionalStatsCurseHealth>(c => { c.minHealth = 1; c.maxHealth = 2; c.requiredWaveNumber = 1; c.curseText = "The undead are tougher till the end of the level"; }),
                Asset<AdditionalStatsCurseAttackRate>(c => { c.attackRate = .1f; c.requiredWaveNumber = 2; c.curseText = "The undead attack faster till the end of the level"; }),
            };
            curses.temporaryBoostCurses = new List<Curse>
            {
                Asset<TemporaryBoostCurseHealth>(c => { c.health = 2; c.requiredWaveNumber = 1; c.curseText = "The undead are tougher in the next fight"; }),
                Asset<TemporaryBoostCurseDamage>(c => { c.damage = 1; c.requiredWaveNumber = 1; c.curseText = "The undead hit harder in the next fight"; }),
                Asset<TemporaryBoostCurseSpeed>(c => { c.speed = 30; c.requiredWaveNumber = 1; c.curseText = "The undead are faster in the next fight"; }),
                Asset<TemporaryBoostCurseAttackRate>(c => { c.attackRate = .2f; c.requiredWaveNumber = 2; c.curseText = "The undead attack faster in the next fight"; }),
            };

            ConsumablesMenu(canvas, consumables);
        }

        /// <summary>The consumables menu, opened by the Consumables button: the three consumables, and a free one for an ad when
        /// the ad timer allows (else the time left), then the one won or the ad's error. Its Awake registers it with the manager.</summary>
        private static void ConsumablesMenu(Transform canvas, ConsumablesManager consumables)
        {
            GameObject menu = Hidden("Consumables Menu", canvas);
            var states = menu.AddComponent<ConsumablesUIStates>();
            states.ConsumablesManager = consumables;
            foreach (ConsumableButton button in new[] { consumables.Cons1, consumables.Cons2, consumables.Cons3 }) button.transform.SetParent(menu.transform, false);

            states.AdState = Hidden("Ad State", menu.transform);
            Text("Ad Offer", states.AdState.transform, "Watch an ad for a free consumable");
            Button("WatchAdButtonClicked", states.AdState.transform, states.WatchAdButtonClicked);
            states.TimeLeftState = Hidden("Time Left State", menu.transform);
            states.TimeLeftText = Text("Time Left", states.TimeLeftState.transform);
            states.RewardState = Hidden("Reward State", menu.transform);
            states.Consumable1Icon = Text("Consumable1Icon", states.RewardState.transform, "+1 Kill all").gameObject;
            states.Consumable2Icon = Text("Consumable2Icon", states.RewardState.transform, "+1 Kill half").gameObject;
            states.Consumable3Icon = Text("Consumable3Icon", states.RewardState.transform, "+1 Plus coins").gameObject;
            states.AdErrorText = Text("Ad Error", states.RewardState.transform, "The ad failed: no consumable this time").gameObject;

            // The game waits while the menu is open: the Consumables button pauses with the menu as its pause menu.
            var open = Button("Consumables", canvas, null);
            var pause = open.gameObject.AddComponent<PauseGame>();
            pause.PauseMenu = menu;
            open.onClick.AddListener(pause.Pause);
            open.onClick.AddListener(consumables.CheckUiState);
            Button("CloseConsumablesMenu", menu.transform, pause.Resume);
        }

        /// <summary>A crypt by the road: a reward with a curse.</summary>
        private static GameObject Crypt() => _crypt != null ? _crypt : _crypt = RoadObject("Crypt", "Enter", false);

        /// <summary>A chapel by the road: a special object, its reward comes without a curse.</summary>
        private static GameObject Chapel() => _chapel != null ? _chapel : _chapel = RoadObject("Chapel", "Pray", true);

        private static GameObject RoadObject(string name, string acceptText, bool special)
        {
            GameObject prefab = EngineHost.Prefab(name, typeof(SpriteRenderer), typeof(InteractableObject));
            prefab.tag = InteractableTag;
            prefab.GetComponent<SpriteRenderer>().sprite = Sprite(name);
            prefab.AddComponent<BoxCollider2D>().With(c => { c.isTrigger = true; c.size = new Vector2(2f, 2f); });
            prefab.GetComponent<InteractableObject>().With(o => { o.objectName = name; o.acceptText = acceptText; o.special = special; });
            return prefab;
        }

        private static T Asset<T>(System.Action<T> values) where T : ScriptableObject
        {
            T asset = ScriptableObject.CreateInstance<T>();
            values(asset);
            return asset;
        }

        private static Reward Enhanced(string skill, int bandit, string name) => Asset<EnhancedSkillReward>(r =>
        {
            r.SkillClassName = skill;
            r.banditNumber = bandit;
            r.rewardText = "A gem: " + name + " is enhanced till the end of the level";
        });

        private static Curse MoreEnemies(string enemyType, int min, int max, int wave, string name) => Asset<AdditionalEnemiesCurse>(c =>
        {
            c.enemyType = enemyType;
            c.minAmount = min;
            c.maxAmount = max;
            c.requiredWaveNumber = wave;
            c.curseText = "{:value} more " + name + " come in the next fight";
        });
    }
}
