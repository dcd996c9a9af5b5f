using System;
using System.Linq;
using Character.Enemy.Boss;
using Character.Enemy.Boss.Armored_Skeleton;
using Character.Enemy.Boss.Effects;
using Character.Enemy.Boss.Skeleton_King;
using Character.Enemy.Boss.Wild_Zombie_Hound;
using UnityEngine;
using static Example.Scenery;

namespace Example
{
    /// <summary>The five bosses (WaveManager copies each where its prefab stands, on the road at the right) and what they spawn.
    /// Each script sets its boss's Health, Speed, Damage, Range and AttackRate in Stats; the bosses face the caravan (left).</summary>
    public static class Bosses
    {
        public static GameObject necromancer, zombieLord, wildZombieHound, armoredSkeleton, skeletonKing;

        /// <summary>Spawned by the Skeleton King through SpawnManager, where their prefab stands.</summary>
        public static GameObject skeletonKingShield, wildZombieHound2Summoned;

        public static void Register()
        {
            // Necromancer: rises, shoots at the carriage from afar; summons skeletons at once and every 15 s, and after each 750
            // damage by turns a portal, skeletons, a drain (shots fly from the carriage to heal him till 1500 damage interrupt it).
            // He rises once (not again if a trigger comes after his death). The drain plays its Draining loop in its own state
            // while the bool holds, every half second the next event. His script comes before the drain's: his Start sets his
            // health for the difficulty before the drain takes it as his full health.
            var drain = new AnimatorState
            {
                name = "Drain", trigger = "Drain", tag = "Casting", when = a => a.GetBool("Draining"),
                events = Enumerable.Range(0, 1200).Select(i => At(i * .5f, i == 0 ? "onDrainAnimationTrigger" : "onDrainingAnimationTrigger")).ToList()
            };
            necromancer = Boss("Necromancer", 7f, -1.5f, new Vector2(1f, 2f), Controller()
                    .AddConditionState("Spawn", "", a => a.GetComponent<Stats>().isDead && !a.GetBool("Dead"), At(1.5f, "onSpawnAnimationEnd"))
                    .AddState("Attack", "Attack", "", .6f, At(.3f, "onAttackAnimationTrigger"))
                    .AddState("SummonSkeletons", "SummonSkeletons", "Casting", 1.5f, At(1f, "onSummonSkeletonsAnimationTrigger"))
                    .AddState("SummonPortal", "SummonPortal", "Casting", 1.5f, At(1f, "onSummonPortalAnimationTrigger"))
                    .AddState("Die", "Die", "", 0f)
                    .With(c => c.states.Add(drain)),
                typeof(Necromancer), typeof(NecromancerAI), typeof(NecromancerBasicAttack), typeof(NecromancerDrain), typeof(NecromancerSummonPortal),
                typeof(NecromancerSummonSkeletons), typeof(EnemyTarget), typeof(CarriageAsTarget), typeof(EnemyRangedAttack), typeof(Shooter), typeof(HitDamage));
            necromancer.GetComponent<NecromancerBasicAttack>().shotSound = Clip("necromancer shot");
            necromancer.GetComponent<NecromancerDrain>().consumeSound = Clip("necromancer consumes");
            necromancer.GetComponent<NecromancerSummonPortal>().With(p => { p.portal = Enemies.portal; p.portalSpawnerObject = Point("Portal Spawn Point", necromancer, -2.5f, -1.5f); });
            necromancer.GetComponent<NecromancerSummonSkeletons>().With(s =>
            {
                s.skeleton = Enemies.skeleton;
                s.archerSkeleton = Enemies.archerSkeleton;
                s.backLineSpawnerObject = Line("Back Line", necromancer, 1.5f);
                s.frontLineSpawnerObject = Line("Front Line", necromancer, -3f);
                s.spellSound = Clip("necromancer spell");
            });

            // Zombie Lord: zombies come while he walks to his place (stage 0); there he throws a zombie and summons (1), after
            // 10000 damage throws his lamp and goes for the carriage, stunned by each 2500 damage (2); beaten, he goes to eat
            // the lamp, which summons zombies meanwhile, and comes back with full health, paying health for each summon (3).
            // The stand-in starts one state per trigger, and ChangeStage plays another animation at each stage: each stage's
            // animation starts on its stage instead (as its branch of the graph), and ends where its last event leads on.
            GameObject lamp = Body("Zombie Lord Lamp", 3f, -2.75f, new Vector2(.5f, .5f), Controller("Off")
                    .AddConditionState("Active", "", a => a.GetBool("Active"), At(2f, "onSummonZombiesAnimationTrigger"))
                    .With(c => c.states[1].length = 4f),
                typeof(ZombieLordLamp), typeof(ZombieLordSummonZombies), typeof(HitDamage));
            lamp.transform.localScale = Vector3.one;
            lamp.GetComponent<Rigidbody2D>().gravityScale = 1f;
            lamp.GetComponent<BoxCollider2D>().isTrigger = true;
            Summons(lamp);
            zombieLord = Boss("Zombie Lord", 8f, -1.5f, new Vector2(1.2f, 2.4f), Controller()
                    .AddState("SummonZombies", "SummonZombies", "Casting", 1.5f, At(1f, "onSummonZombiesAnimationTrigger"))
                    .AddState("Attack", "Attack", "", .6f)
                    .AddState("Die", "Die", "", 0f)
                    .AddConditionState("Throw Zombie", "Casting", a => Stage(a) == 1 && !a.GetComponent<Stats>().isTargetable,
                        At(1f, "onThrowZombieAnimationTrigger"))
                    .AddConditionState("Throw Lamp", "Casting", a => Stage(a) == 2 && !a.GetComponent<EnemyTarget>().exists,
                        At(.5f, "onThrowLampAnimationTrigger"), At(1f, "onRoarAnimationTrigger"), At(1.5f, "onThrowLampAnimationTriggerEnd"))
                    .AddConditionState("Consume Lamp", "Casting", a => Stage(a) == 3 && !a.GetComponent<EnemyTarget>().exists,
                        At(.5f, "onStage3ConsumingAnimationTrigger"), At(1f, "onStage3GlassBreakAnimationTrigger"), At(1.5f, "onConsumeLampAnimationTrigger"))
                    .AddConditionState("Stunned", "", a => Stage(a) == 2 && a.GetBool("Stunned"))
                    .AddConditionState("Walk", "", a => a.GetBool("Move"))
                    .AddConditionState("Stage 3 Idle", "", a => Stage(a) == 3, At(1f, "onStage3IdleAnimationTrigger"))
                    .With(c => c.states.Last().length = 2f),
                typeof(ZombieLord), typeof(ExperieceOnKill), typeof(ZombieLordStage0), typeof(ZombieLordStage1), typeof(ZombieLordStage2),
                typeof(ZombieLordStage3), typeof(ZombieLordSummonZombies), typeof(EnemyTarget), typeof(GoToTarget), typeof(EnemyAttack),
                typeof(HitDamage), typeof(SpriteRenderer));
            zombieLord.GetComponent<ExperieceOnKill>().With(e => { e.sharedExperiece = 20; e.giveExperiece = 40; });
            zombieLord.GetComponent<ZombieLordStage1>().roarSound = Clip("zombie lord roar");
            zombieLord.GetComponent<ZombieLordStage2>().With(s =>
            {
                s.zombieLordLampPrefab = lamp;
                s.stunEffectObject = Obj("Stun Effect", zombieLord.transform, 0f, 1.3f).With(e => e.AddComponent<SpriteRenderer>());
                s.startStageSound = Clip("zombie lord throws the lamp");
                s.roarSound = Clip("zombie lord roar");
                s.shortRoarSound = Clip("zombie lord short roar");
            });
            zombieLord.GetComponent<ZombieLordStage3>().With(s => { s.roarSound = Clip("zombie lord roar"); s.glassBreakSound = Clip("lamp glass breaks"); });
            Summons(zombieLord);

            // Wild Zombie Hound: runs at the carriage, skeleton hounds springing up as it runs. Each 2000 damage a bloody servant
            // comes, which it eats for health; then it attacks, or howls: hounds linked to it come till 2500 damage
            // (a third of what they take) interrupt the howl. Beaten, it runs away. The Skeleton King summons a lesser one.
            var hounds = EngineHost.Prefab("Linked Hounds");
            GameObject linkedZombieHound = Linked(Enemies.zombieHound, hounds), linkedSkeletonHound = Linked(Enemies.skeletonHound, hounds);
            GameObject bloodyServant = Body("Bloody Zombie Servant", 0f, 0f, new Vector2(.6f, 1.2f), Controller()
                    .AddConditionState("Walk", "", a => a.GetBool("Move"))
                    .AddState("Spawn", "Spawn", "", 2.2f)
                    .AddState("Attack", "Attack", "", .5f)
                    .AddState("Die", "Die", "", 0f),
                typeof(BloodyZombieServant), typeof(EnemyTarget), typeof(GoToTarget), typeof(CarriageAsTarget), typeof(EnemyAttack), typeof(HitDamage));
            bloodyServant.transform.localScale = Vector3.one;
            bloodyServant.GetComponent<BloodyZombieServant>().spawnSounds = new[] { Clip("bloody servant rises") };
            wildZombieHound = Boss("Wild Zombie Hound", 8.5f, -1.8f, new Vector2(2f, 1.2f), Hound(),
                typeof(WildZombieHound), typeof(WildZombieHoundSummonWhileRunning), typeof(WildZombieHoundBloodyOne), typeof(WildZombieHoundHowl),
                typeof(WildZombieHoundNextStep), typeof(WZHConnectedHpBuffer), typeof(EnemyTarget), typeof(GoToTarget), typeof(CarriageAsTarget),
                typeof(EnemyAttack), typeof(HitDamage));
            wildZombieHound.GetComponent<WildZombieHoundHowl>().With(h => { h.LinkedZombieHound = linkedZombieHound; h.LinkedSkeletonHound = linkedSkeletonHound; });
            HoundParts(wildZombieHound, bloodyServant);
            wildZombieHound2Summoned = Body("Wild Zombie Hound 2", 8.5f, -1.8f, new Vector2(2f, 1.2f), Hound(),
                typeof(WildZombieHound2Summoned), typeof(WildZombieHoundSummonWhileRunning), typeof(WildZombieHoundBloodyOne), typeof(WildZombieHoundHowl2Crap),
                typeof(WildZombieHoundNextStep2), typeof(WZHConnectedHpBuffer), typeof(EnemyTarget), typeof(GoToTarget), typeof(CarriageAsTarget),
                typeof(EnemyAttack), typeof(HitDamage));
            wildZombieHound2Summoned.GetComponent<WildZombieHound2Summoned>().DieSound = Clip("wild zombie hound dies");
            wildZombieHound2Summoned.GetComponent<WildZombieHoundHowl2Crap>().With(h => { h.LinkedZombieHound = linkedZombieHound; h.LinkedSkeletonHound = linkedSkeletonHound; });
            HoundParts(wildZombieHound2Summoned, bloodyServant);

            // Armored Skeleton: walks up and drops his shield (on the road, it takes the shots), runs at the carriage with his
            // sword, loses his arm at half health, walks back for the shield and comes again behind it (it lowers as he strikes).
            // Skeletons come 12 s in, and every 24 s.
            GameObject droppedShield = EngineHost.Prefab("Dropped Shield", typeof(Stats), typeof(ArmoredSkeletonShieldDropped), typeof(HitDamage));
            droppedShield.transform.position = new Vector3(3f, -2f);
            droppedShield.AddComponent<Animator>().runtimeAnimatorController = Controller().AddState("Hit", "Hit", "", .2f).AddState("Die", "Die", "", 0f);
            droppedShield.GetComponent<ArmoredSkeletonShieldDropped>().Shield = Shield(droppedShield, 0f, true);
            armoredSkeleton = Boss("Armored Skeleton", 8f, -1.5f, new Vector2(1.2f, 2.4f), Controller()
                    .AddConditionState("Walk", "", a => a.GetBool("Move"))
                    .AddState("Attack", "Attack", "", .8f, At(.4f, "OnAttackAnimationTrigger"))
                    .AddState("DropShield", "DropShield", "Casting", 1f)
                    .AddState("DropSword", "DropSword", "Casting", 1.2f)
                    .AddState("PickShield", "PickShield", "Casting", .5f)
                    .AddState("Die", "Die", "", 0f, At(.2f, "OnDieAnimationTrigger")),
                typeof(ArmoredSkeleton), typeof(ArmoredSkeletonSummonSkeletons), typeof(EnemyTarget), typeof(GoToTarget), typeof(EnemyAttack));
            armoredSkeleton.GetComponent<ArmoredSkeleton>().With(s =>
            {
                s.DropppedShieldPrefab = droppedShield;
                s.Shield = Shield(armoredSkeleton, -1.1f, true);
                s.SoundOnAttack = Clip("armored skeleton strikes");
                s.SoundOnDie = Clip("armored skeleton dies");
            });
            armoredSkeleton.GetComponent<ArmoredSkeletonSummonSkeletons>().With(s =>
            {
                s.Skeleton = Enemies.skeleton;
                s.ArcherSkeleton = Enemies.archerSkeleton;
                s.BackLineSpawnerObject = Line("Back Line", armoredSkeleton, 1.5f);
                s.MiddleLineSpawnerObject = Line("Middle Line", armoredSkeleton, -1.5f);
            });

            // Skeleton King: 1st form: summons green skeletons, drains the carriage or shoots, by turns, till half health;
            // 2nd: a shield rises and a wild zombie hound comes, whose lost health heals him; when it falls the shield stands
            // before him and he attacks again; 3rd: he is gone, and appears to run at the carriage, throw a spear (behind his
            // shield) or summon zombies, green skeletons coming along. He comes back to die (a crown falls) when he is gone.
            // Between his appearances he is gone: the state he returns to (his idle in the first two forms) is tagged Gone;
            // he runs (tag Run) from his appearance till he strikes.
            skeletonKingShield = EngineHost.Prefab("Skeleton King Shield", typeof(Stats), typeof(SkeletonKingShield), typeof(HitDamage));
            skeletonKingShield.transform.position = new Vector3(5f, -1.5f);
            skeletonKingShield.AddComponent<Animator>().runtimeAnimatorController = Controller()
                .AddState("To2nd", "To2nd", "", 0f).AddState("Die", "Die", "", 0f);
            skeletonKingShield.GetComponent<SkeletonKingShield>().Shield = Shield(skeletonKingShield, 0f, false);
            skeletonKing = Boss("Skeleton King", 7f, -1.5f, new Vector2(1.2f, 2.4f), Controller("Idle", "Gone")
                    .AddState("Summon1", "Summon1", "Casting", 3f, At(.5f, "OnSpellCastAnimationTrigger"), At(1.5f, "OnSummonAnimationTrigger"))
                    .AddState("Drain1", "Drain1", "Casting", 2.3f, At(.8f, "OnDrainDamageAnimationTrigger"), At(1.2f, "OnDrainAnimationTrigger"),
                        At(1.3f, "OnConsumeAnimationTrigger"))
                    .AddState("Attack1", "Attack1", "Casting", 1.1f, At(.3f, "OnStaffHitAnimationTrigger"), At(.6f, "OnRangeAttack1AnimationTrigger"))
                    .AddState("To2nd", "To2nd", "", 0f, At(.5f, "OnPortalOpenAnimationTrigger"))
                    .AddState("To2ndEnd", "To2ndEnd", "", 1f, At(.5f, "OnPortalCloseAnimationTrigger"))
                    .AddState("To3rd", "To3rd", "", 2f, At(1f, "OnGlassBreakAnimationTrigger"))
                    .AddState("SpawnAttack", "SpawnAttack", "Run", 0f, At(.1f, "OnPortalOpenAnimationTrigger"))
                    .AddState("Attack3", "Attack3", "", 1f, At(.4f, "OnAttackSwingAnimationTrigger"))
                    .AddState("SpawnThrow", "SpawnThrow", "", 2f, At(1.2f, "OnThrowSpearAnimationTrigger"))
                    .AddState("SpawnSummon", "SpawnSummon", "", 2f, At(.5f, "OnSummonSpellAnimationTrigger"), At(1f, "OnSpawnAndSummonAttackTrigger"))
                    .AddState("Die", "Die", "", 0f),
                typeof(SkeletonKing), typeof(SkeletonKingHitAndShield), typeof(SkeletonKingRunAttack), typeof(SkeletonKingShieldSpawner),
                typeof(SkeletonKingShooter), typeof(SkeletonKingSimpleAttacks), typeof(SkeletonKingSpawnAttacks), typeof(SkeletonKingSpawnGreen),
                typeof(SkeletonKingSounds), typeof(EnemyTarget), typeof(GoToTarget), typeof(EnemyAttack), typeof(Shooter));
            skeletonKing.GetComponent<SkeletonKingHitAndShield>().Shield = Shield(skeletonKing, -1.1f, false);
            skeletonKing.GetComponent<SkeletonKingSpawnGreen>().With(g =>
            {
                g.GreenSkeletonPrefab = Enemies.greenSkeleton;
                g.GreenSkeletonArcherPrefab = Enemies.greenSkeletonArcher;
                g.SpawnPointBack = Point("Spawn Point Back", skeletonKing, 1.5f, -2f);
                g.SpawnPointMiddle = Point("Spawn Point Middle", skeletonKing, -1f, -2f);
                g.SpawnPointFront = Point("Spawn Point Front", skeletonKing, -3f, -2f);
            });
            skeletonKing.GetComponent<SkeletonKingSounds>().With(s =>
            {
                s.GlassBreakSound = Clip("glass breaks");
                s.PortalOpen = Clip("portal opens");
                s.PortalClose = Clip("portal closes");
                s.Consume = Clip("skeleton king consumes");
                s.Swing = Clip("skeleton king swings");
                s.StaffHit = Clip("staff hit");
                s.SpellCast = Clip("spell cast");
                s.SpellSummon = Clip("summon spell");
            });
        }

        /// <summary>A boss: a body with the boss fight's health bar under its name.</summary>
        private static GameObject Boss(string name, float x, float y, Vector2 size, RuntimeAnimatorController animations, params Type[] scripts)
        {
            GameObject boss = Body(name, x, y, size, animations, scripts);
            boss.AddComponent<BossFightGuiController>().bossName = name;
            return boss;
        }

        /// <summary>Stats and the scripts in the game's order, layer and tag Enemy, facing the caravan, a body without gravity,
        /// a solid collider, and its Animator.</summary>
        private static GameObject Body(string name, float x, float y, Vector2 size, RuntimeAnimatorController animations, params Type[] scripts)
        {
            GameObject body = EngineHost.Prefab(name, new[] { typeof(Stats) }.Concat(scripts).ToArray());
            body.layer = Layers.Enemy;
            body.tag = "Enemy";
            body.transform.position = new Vector3(x, y);
            body.transform.localScale = new Vector3(-1f, 1f, 1f);
            body.AddComponent<Rigidbody2D>().gravityScale = 0f;
            body.AddComponent<BoxCollider2D>().size = size;
            body.AddComponent<Animator>().runtimeAnimatorController = animations;
            return body;
        }

        private static int Stage(Animator zombieLord) => zombieLord.GetComponent<ZombieLord>().Stage;

        /// <summary>A spawn point at a place of the road (dx from the boss, to the right on the screen).</summary>
        private static GameObject Point(string name, GameObject boss, float dx, float y) => Place(name, boss, dx, y).With(p => p.AddComponent<SpawnPoint>());

        /// <summary>A spawn line across the road (from the ground up), dx from the boss.</summary>
        private static GameObject Line(string name, GameObject boss, float dx) =>
            Place(name, boss, dx, -3f).With(l => l.AddComponent<SpawnLine>().yLength = 2f);

        private static GameObject Place(string name, GameObject boss, float dx, float y)
        {
            GameObject place = Obj(name, boss.transform);
            place.transform.position = new Vector3(boss.transform.position.x + dx, y);
            return place;
        }

        /// <summary>The Zombie Lord's (and his lamp's) summons: zombie servants, now and then a giant, on two lines.</summary>
        private static void Summons(GameObject summoner) => summoner.GetComponent<ZombieLordSummonZombies>().With(s =>
        {
            s.zombieServant = Enemies.zombieServant;
            s.zombieGiant = Enemies.zombieGiant;
            s.backLineSpawnerObject = Line("Back Line", summoner, 1.5f);
            s.frontLineSpawnerObject = Line("Front Line", summoner, -1.5f);
        });

        /// <summary>A shield before its owner (dx): the shots hit it (its Stats make it a target), it passes their damage on
        /// to its owner, flashes a hit effect and stops them.</summary>
        private static GameObject Shield(GameObject owner, float dx, bool active)
        {
            GameObject shield = Place("Shield", owner, dx, owner.transform.position.y);
            shield.layer = Layers.Enemy;
            shield.tag = "Enemy";
            shield.AddComponent<Stats>();
            shield.AddComponent<BoxCollider2D>().size = new Vector2(.4f, 2f);
            GameObject effect = Hidden("Hit Effect", shield.transform), flash = Hidden("Hit Flash", shield.transform);
            effect.AddComponent<OnHitEffectAnimObject>();
            effect.AddComponent<Animator>().runtimeAnimatorController = Controller().AddConditionState("Hit", "", a => a.GetInteger("Index") > 0);
            flash.AddComponent<OnHitEffectAnimObjectSimple>();
            shield.AddComponent<BossShield>().With(s =>
            {
                s.ShieldOwner = owner;
                s.AllEffects = new[] { effect, flash };
                s.SoundOnHit = Clip("shield hit");
            });
            shield.SetActive(active);
            return shield;
        }

        /// <summary>A prefab variant of an enemy that passes the damage it takes to the hound that howled for it.</summary>
        private static GameObject Linked(GameObject enemy, GameObject holder)
        {
            GameObject linked = UnityEngine.Object.Instantiate(enemy, holder.transform);
            linked.name = "Linked " + enemy.name;
            linked.AddComponent<LinkEnemyToBoss>();
            return linked;
        }

        /// <summary>The hounds' animations: run (tag Moving, skeleton hounds spring up), attack, eat, howl till Reset, die.</summary>
        private static RuntimeAnimatorController Hound() => Controller()
            .AddConditionState("Run", "Moving", a => a.GetBool("Move"))
            .AddState("Attack", "Attack", "", .5f)
            .AddState("Eat", "Eat", "Casting", 1.2f)
            .AddState("Howl", "Howl", "Casting", 0f)
            .AddState("Reset", "Reset", "", .3f)
            .AddState("Die", "Die", "", 0f);

        /// <summary>What both hounds carry: the howl's sound, the skeleton hounds they summon running, the bloody servant's line.</summary>
        private static void HoundParts(GameObject hound, GameObject bloodyServant)
        {
            hound.AddComponent<AudioSource>().clip = Clip("howl");
            hound.GetComponent<WildZombieHoundSummonWhileRunning>().With(s =>
            {
                s.SkeletonHound = Enemies.skeletonHound;
                s.BackPointGameObject = Point("Back Point", hound, 1.5f, -2f);
                s.FrontPointGameObject = Point("Front Point", hound, -1.5f, -2f);
            });
            hound.GetComponent<WildZombieHoundBloodyOne>().With(b =>
            {
                b.BloodyZombieServant = bloodyServant;
                b.MiddleLineGameObject = Line("Middle Line", hound, 3f);
                b.ConsumeSound = Clip("hound eats");
            });
        }
    }
}
