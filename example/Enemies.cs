/*
 * Builds the enemy prefabs in Register and stores them in public static fields. Every enemy goes
 * through Body, which gives it the same base of stats, experience, physics, collider and Animator,
 * plus the movement and attack components from the array it is handed. Register then fills each
 * prefab's own script fields and adds its sound components. The order matters: the fire element is
 * built before the portal that holds it, and each green portal gets its own portal-bound skeleton
 * prefab. Sound clip names come from the enemy's name, so renaming a prefab changes which clips it
 * asks for.
 */
using System;
using Character.Enemy;
using UnityEngine;
using static Example.Scenery;

namespace Example
{
    /// <summary>The enemy prefabs: those that SpawnManager spawns (the game scene copies these fields into it), and those
    /// that they or the coins spawn. Each script sets its own Health, Speed, Damage, Range and AttackRate in Stats.</summary>
    public static class Enemies
    {
        /// <summary>
        /// Only Register assigns these fields, so they are null until it has run.
        /// </summary>
        public static GameObject zombie, skeleton, archerSkeleton, skeletonHound, zombieHound, greenSkeleton, greenSkeletonArcher,
            zombieServant, zombieGiant, portal, portalGreenSkeletons, portalGreenSkeletonArchers;

        /// <summary>Spawned by the portal, by a coin (Prefabs) and by the Skeleton King's crown.</summary>
        public static GameObject fireElement, goldenGoblin, goldenGoblinKing;

        // They walk to the carriage (GoToTarget sets the "Move" bool) and hit it, or shoot at it once in range.
        private static readonly Type[] Melee = { typeof(EnemyTarget), typeof(GoToTarget), typeof(CarriageAsTarget), typeof(EnemyAttack) };
        /// <summary>
        /// The two arrays differ only in the last, attack component; Body adds the components in
        /// array order.
        /// </summary>
        private static readonly Type[] Ranged = { typeof(EnemyTarget), typeof(GoToTarget), typeof(CarriageAsTarget), typeof(EnemyRangedAttack) };

        /// <summary>
        /// Each prefab's script fields are set right after Body returns, because Body adds the
        /// script component that GetComponent looks up here.
        /// </summary>
        public static void Register()
        {
            // The zombie gives 1 shared and 2 own experience and keeps the default collider. Its
            // Spawned event sits at 2f, matching the Spawn state's own 2f, and the spawn states
            // below pair their numbers the same way.
            zombie = Body("Zombie", typeof(Zombie), Melee, 1, 2, Walker()
                .AddState("Spawn", "Spawn", "", 2f, At(2f, "Spawned"))
                .AddState("Revive", "Revive", "", .4f)
                .AddState("Attack", "Attack", "", .5f)
                .AddState("Hit", "Hit", "", .3f)
                .AddState("TempDie", "TempDie", "", 0f)
                .AddState("Die", "Die", "", 0f));
            zombie.GetComponent<Zombie>().With(z =>
            {
                // Clips yields two clips, here "zombie spawn 1" and "zombie spawn 2".
                z.spawnSounds = Clips("zombie spawn");
                z.agroSounds = Clips("zombie agro");
                z.dieSound = Clip("zombie death");
                z.tempDieSound = Clip("zombie falls");
            });
            // Sounds lowercases the prefab name, so this loads "zombie attack" and "zombie hit".
            // With kill false there is no SoundOnKill, and the zombie's death clip goes to its own
            // dieSound above.
            Sounds(zombie, attack: true, hit: true, kill: false);

            zombieServant = Body("Zombie Servant", typeof(ZombieServant), Melee, 1, 2, Walker()
                .AddState("Spawn", "Spawn", "", 2.2f, At(2.2f, "Spawned"))
                .AddState("Attack", "Attack", "", .5f)
                .AddState("Die", "Die", "", 0f));
            zombieServant.GetComponent<ZombieServant>().spawnSounds = Clips("zombie servant spawn");
            Sounds(zombieServant, attack: true, hit: true, kill: true);

            // The giant gives 3 shared and 5 own experience and gets a taller 1 by 2 collider in
            // place of the .6 by 1.2 default.
            zombieGiant = Body("Zombie Giant", typeof(ZombieGiant), Melee, 3, 5, Walker()
                .AddState("Spawn", "Spawn", "", .714f, At(.714f, "Spawned"))
                .AddState("Attack", "Attack", "", .7f)
                .AddState("Die", "Die", "", 0f), new Vector2(1f, 2f));
            Sounds(zombieGiant, attack: true, hit: true, kill: true);

            // The zombie hound has no Spawn state. Like the skeleton hound, it uses a low 1 by .8
            // collider.
            zombieHound = Body("Zombie Hound", typeof(ZombieHound), Melee, 1, 2, Walker()
                .AddState("Attack", "Attack", "", .3f)
                .AddState("Die", "Die", "", 0f), new Vector2(1f, .8f));
            zombieHound.GetComponent<ZombieHound>().With(h => { h.SpawnSounds = Clips("zombie hound spawn"); h.DieSounds = Clips("zombie hound death"); });
            // Kill is false here, and the hound's death clips are the two set in DieSounds.
            Sounds(zombieHound, attack: true, hit: true, kill: false);

            skeletonHound = Body("Skeleton Hound", typeof(SkeletonHound), Melee, 1, 2, Walker()
                .AddState("Spawn", "Spawn", "", .2f, At(.2f, "Spawned"))
                .AddState("Attack", "Attack", "", .3f)
                .AddState("Die", "Die", "", 0f), new Vector2(1f, .8f));
            skeletonHound.GetComponent<SkeletonHound>().With(h => { h.SpawnSounds = Clips("skeleton hound spawn"); h.DieSounds = Clips("skeleton hound death"); });
            Sounds(skeletonHound, attack: true, hit: true, kill: false);

            // The wave's skeletons rise from the ground, as the archers do.
            skeleton = Body("Skeleton", typeof(Skeleton), Melee, 1, 1, Walker()
                .AddState("Revive", "Revive", "", .7f, At(.7f, "Spawned"))
                .AddState("Attack", "Attack", "", .5f)
                .AddState("Die", "Die", "", 0f));
            // The flag is set on the prefab, so every copy carries it. Unlike the zombie, the
            // skeleton reaches Spawned through its Revive state, at .7f.
            skeleton.GetComponent<Skeleton>().isDeadAtStart = true;
            Sounds(skeleton, attack: true, hit: true, kill: true);

            // The archer's Shooter adds nothing: EnemyRangedAttack sets its ProjectilesCount to 0; the arrow leaves at the event.
            archerSkeleton = Body("Archer Skeleton", typeof(SkeletonArcher), Ranged, 1, 2, Walker()
                .AddState("Revive", "Revive", "", .7f, At(.7f, "Spawned"))
                .AddState("Attack", "Attack", "", .5f, At(.3f, "onAttackAnimationTrigger"))
                .AddState("Die", "Die", "", 0f));
            archerSkeleton.GetComponent<SkeletonArcher>().shotSound = Clip("archer shot");
            Sounds(archerSkeleton, attack: false, hit: true, kill: true);

            // These are the plain prefabs. The copies built for the green portals are separate
            // objects that carry a PortalAndGreenSkeletonCommunicator.
            greenSkeleton = MakeGreenSkeleton("Green Skeleton");
            greenSkeletonArcher = MakeGreenSkeletonArcher("Green Skeleton Archer");

            // The portals open by themselves (default state), close on "close" and stay closed till destroyed.
            fireElement = Body("Fire Element", typeof(FireElement), Melee, 2, 3, Walker()
                .AddState("Attack", "Attack", "", .5f)
                .AddState("Die", "Die", "", 0f));
            Sounds(fireElement, attack: true, hit: true, kill: true);

            // The empty moves array leaves the portal with no movement or attack components, only
            // Body's base, and it uses Opening's animator instead of Walker's.
            portal = Body("Portal", typeof(Portal), new Type[0], 5, 10, Opening(), new Vector2(1.2f, 2f));
            // Point runs after Body so it can take the portal's transform, with x at -1.
            portal.GetComponent<Portal>().With(p => { p.fireElement = fireElement; p.spawnPoint = Point("Spawn Point", portal, -1f); });
            Sounds(portal, attack: false, hit: true, kill: true);
            // Besides the name-derived "portal hit" and "portal death" clips, the portal gets the
            // "portal opens" clip, which GreenPortal reuses.
            portal.AddComponent<SoundOnStart>().soundOnStart = Clip("portal opens");

            // Each call builds a new fromPortal prefab, named apart from the plain one, and hands
            // it straight to its portal; no static field keeps it.
            portalGreenSkeletons = GreenPortal("Portal Green Skeletons", MakeGreenSkeleton("Green Skeleton From Portal", true));
            portalGreenSkeletonArchers = GreenPortal("Portal Green Skeleton Archers", MakeGreenSkeletonArcher("Green Skeleton Archer From Portal", true));

            // Golden goblins come from the exit point for a coin (the king for the crown), and run back with it.
            goldenGoblin = Body("Golden Goblin", typeof(GoldenGoblin), new[] { typeof(GoToTarget) }, 1, 1, Walker()
                .AddState("Die", "Die", "", 0f));
            // Body adds no SpriteRenderer, so the goblins get one here.
            goldenGoblin.AddComponent<SpriteRenderer>();
            goldenGoblin.GetComponent<GoldenGoblin>().With(g =>
            {
                g.pickupSounds = Clips("goblin pickup");
                g.dieSounds = Clips("goblin death");
                g.escapeSound = Clip("goblin escapes");
            });

            // The king gives 2 shared and 2 own experience. Unlike the goblin, it gets no
            // escapeSound.
            goldenGoblinKing = Body("Golden Goblin King", typeof(GoldenGoblinKing), new[] { typeof(GoToTarget) }, 2, 2, Walker()
                .AddState("Die", "Die", "", 0f));
            goldenGoblinKing.AddComponent<SpriteRenderer>();
            goldenGoblinKing.GetComponent<GoldenGoblinKing>().With(g => { g.pickupSounds = Clips("goblin king pickup"); g.dieSounds = Clips("goblin king death"); });
        }

        /// <summary>An enemy: Stats with the global boosts, its script and how it moves and attacks, HitDamage, experience
        /// for the bandits, layer and tag Enemy, a body without gravity, a solid collider, and its Animator.</summary>
        private static GameObject Body(string name, Type script, Type[] moves, int sharedExperience, int experience,
            RuntimeAnimatorController animations, Vector2? size = null)
        {
            // EngineHost.Prefab takes the shared components and the script. The rest are added in
            // a fixed order: moves, HitDamage, ExperieceOnKill, then layer, tag, body, collider
            // and Animator.
            GameObject enemy = EngineHost.Prefab(name, typeof(Stats), typeof(UseStatsGlobalBooster), typeof(UseStatsGlobalAdditional),
                typeof(FacingDirection), script);
            foreach (Type move in moves) enemy.AddComponent(move);
            enemy.AddComponent<HitDamage>();
            enemy.AddComponent<ExperieceOnKill>().With(e => { e.sharedExperiece = sharedExperience; e.giveExperiece = experience; });
            enemy.layer = Layers.Enemy;
            enemy.tag = "Enemy";
            // A gravityScale of 0 keeps Unity's 2D gravity from pulling the enemy down.
            enemy.AddComponent<Rigidbody2D>().gravityScale = 0f;
            // A null size means the default .6 by 1.2. Portals pass 1.2 by 2, the giant 1 by 2 and
            // the hounds 1 by .8.
            enemy.AddComponent<BoxCollider2D>().size = size ?? new Vector2(.6f, 1.2f);
            enemy.AddComponent<Animator>().runtimeAnimatorController = animations;
            return enemy;
        }

        /// <summary>
        /// Walker starts from Controller() and adds a Walk state entered while the Move bool is
        /// true; each enemy then adds its own states on top.
        /// </summary>
        private static RuntimeAnimatorController Walker() => Controller().AddConditionState("Walk", "", a => a.GetBool("Move"));

        /// <summary>
        /// Opening starts from a bare RuntimeAnimatorController, not Controller(), so portals have
        /// no Walk state. Open has no trigger and raises onOpenAnimationTrigger at 1f; Close waits
        /// for "close" and raises onCloseAnimationTrigger at .5f.
        /// </summary>
        private static RuntimeAnimatorController Opening() => new RuntimeAnimatorController()
            .AddState("Open", null, "", 0f, At(1f, "onOpenAnimationTrigger"))
            .AddState("Close", "close", "", 0f, At(.5f, "onCloseAnimationTrigger"));

        private static void Sounds(GameObject enemy, bool attack, bool hit, bool kill)
        {
            // For example, "Zombie Giant" becomes "zombie giant", so attack asks for "zombie giant
            // attack".
            string name = enemy.name.ToLowerInvariant();
            if (attack) enemy.AddComponent<SoundOnAttack>().soundOnAttack = Clip(name + " attack");
            if (hit) enemy.AddComponent<SoundOnHit>().soundOnHit = Clip(name + " hit");
            if (kill) enemy.AddComponent<SoundOnKill>().soundOnKill = Clip(name + " death");
        }

        /// <summary>
        /// This always returns two clips, named with " 1" and " 2" added.
        /// </summary>
        private static AudioClip[] Clips(string name) => new[] { Clip(name + " 1"), Clip(name + " 2") };

        /// <summary>
        /// Passes the parent's transform and x to Obj, adds a SpawnPoint and returns the new
        /// object.
        /// </summary>
        private static GameObject Point(string name, GameObject parent, float x) => Obj(name, parent.transform, x).With(p => p.AddComponent<SpawnPoint>());

        /// <summary>A green skeleton runs at the carriage and blows up on it; the portal's ones tell their portal when they go.</summary>
        private static GameObject MakeGreenSkeleton(string name, bool fromPortal = false)
        {
            // The green skeleton gives 1 shared and 1 own experience; its Spawned event at .4f
            // matches the Spawn state's .4f.
            GameObject green = Body(name, typeof(GreenSkeleton), Melee, 1, 1, Walker()
                .AddState("Spawn", "Spawn", "", .4f, At(.4f, "Spawned"))
                .AddState("Attack", "Attack", "", .4f)
                .AddState("Die", "Die", "", 0f));
            // Only the portal copies get the communicator; the plain greenSkeleton field's prefab
            // doesn't.
            if (fromPortal) green.AddComponent<PortalAndGreenSkeletonCommunicator>();
            Sounds(green, attack: true, hit: true, kill: true);
            return green;
        }

        /// <summary>A green skeleton archer shoots once (its OnShootEffect shows the Effect child) and falls apart.</summary>
        private static GameObject MakeGreenSkeletonArcher(string name, bool fromPortal = false)
        {
            // The Attack state raises OnAttackAnimationTrigger at .2f of its .4f.
            GameObject archer = Body(name, typeof(GreenSkeletonArcher), Ranged, 1, 2, Walker()
                .AddState("Spawn", "Spawn", "", .4f, At(.4f, "Spawned"))
                .AddState("Attack", "Attack", "", .4f, At(.2f, "OnAttackAnimationTrigger"))
                .AddState("Die", "Die", "", 0f));
            archer.GetComponent<GreenSkeletonArcher>().ShotSound = Clip("green archer shot");
            // Hidden makes the Effect object with the archer's transform, and OnShootEffect keeps
            // a reference to it.
            archer.AddComponent<OnShootEffect>().Effect = Hidden("Effect", archer.transform);
            if (fromPortal) archer.AddComponent<PortalAndGreenSkeletonCommunicator>();
            Sounds(archer, attack: false, hit: true, kill: true);
            return archer;
        }

        private static GameObject GreenPortal(string name, GameObject skeletons)
        {
            // The green portal has the same base as the fire portal: no moves, 5 and 10
            // experience, a 1.2 by 2 collider and the Opening animator.
            GameObject green = Body(name, typeof(PortalGreenSkeletons), new Type[0], 5, 10, Opening(), new Vector2(1.2f, 2f));
            green.GetComponent<PortalGreenSkeletons>().With(p =>
            {
                p.GreenSkeletonPrefab = skeletons;
                // The three points lie at x .5, 0 and -.5. The front one has the lowest x, on the
                // same side as the fire portal's -1 point.
                p.SpawnPointBack = Point("Spawn Point Back", green, .5f);
                p.SpawnPointMiddle = Point("Spawn Point Middle", green, 0f);
                p.SpawnPointFront = Point("Spawn Point Front", green, -.5f);
            });
            Sounds(green, attack: false, hit: true, kill: true);
            green.AddComponent<SoundOnStart>().soundOnStart = Clip("portal opens");
            return green;
        }
    }
}
