using System;
using UnityEngine;
using static Example.Scenery;

namespace Example
{
    /// <summary>The prefabs under Resources, registered by the names that Resources.Load asks for (ResourcesManager).</summary>
    public static class Prefabs
    {
        /// <summary>The tag of every shot and grenade: MovementManager clears them away when the caravan moves on.</summary>
        public const string ProjectileTag = "Projectile or Grenade";

        public static void Register()
        {
            // The bandits' shots hit the enemies (layer Projectile). Those that are only moved by their script
            // need no Animator; the Renderer is where the script sets its sorting layer.
            Shot("Projectile", typeof(Projectile), Layers.Projectile).AddComponent<SpriteRenderer>();
            Shot("Arrow Projectile", typeof(ArrowProjectile), Layers.Projectile).AddComponent<SpriteRenderer>();
            Shot("Bolt Projectile", typeof(BoltProjectile), Layers.Projectile).AddComponent<SpriteRenderer>();
            Shot("Headshot Projectile", typeof(HeadshotProjectile), Layers.Projectile);
            Shot("Piercing Arrow Projectile", typeof(PiercingArrowProjectile), Layers.Projectile);
            Shot("Flying Hammer", typeof(FlyingHammerProjectile), Layers.Projectile, new RuntimeAnimatorController()
                .AddState("Spin", null, "", .5f, At(.25f, "onAnimationTrigger"))).AddComponent<SpriteRenderer>();
            Shot("Slashing Projectile", typeof(SlashingProjectile), Layers.Projectile, Controller()
                .AddState("Slash", "Slash", "", .3f, At(.3f, "onAnimationEndTrigger")));
            Shot("Explosive Projectile", typeof(ExplosiveProjectile), Layers.Projectile, Controller()
                .AddState("Hit", "Hit", "", .5f, At(.2f, "onAnimationTrigger"), At(.5f, "onAnimationEndTrigger")))
                .GetComponent<ExplosiveProjectile>().soundOnHit = Clip("explosive shot hit");
            Shot("Plasma Projectile", typeof(PlasmaProjectile), Layers.Projectile, Controller()
                .AddState("Hit", "Hit", "", .5f, At(.2f, "onAnimationTrigger"), At(.5f, "onAnimationEndTrigger")))
                .GetComponent<PlasmaProjectile>().soundOnHit = Clip("plasma hit");
            // The air strike sets its Hit trigger every frame once it is down: the state ends it as it begins.
            Shot("Air Strike Projectile", typeof(AirStrikeProjectile), Layers.Projectile, Controller()
                .AddState("Hit", "Hit", "", .3f, At(0f, "OnHitAnimationTrigger")));
            // Falling shots fall on the enemies or the ground (layer FallingProjectile).
            Shot("Falling Arrow", typeof(BlueFallingArrow), Layers.FallingProjectile, Controller()
                .AddState("Hit", "Hit", "", .3f, At(.3f, "OnHitAnimationTrigger")), gravity: 1f);
            Shot("Small Explosive Projectile", typeof(SmallExplosiveProjectile), Layers.FallingProjectile, Controller()
                .AddState("Boom", "Boom", "", .4f, At(.4f, "onExplosionEndTrigger")), gravity: 1f)
                .AddComponent<SoundOnExplode>().soundOnExplode = Clip("small explosion");

            // The undead's shots hit the carriage (layer Projectile Back); the drain flies back to the Necromancer.
            Shot("Enemy Arrow", typeof(EnemyArrowProjectile), Layers.ProjectileBack);
            Shot("Necromancer Projectile", typeof(NecromancerProjectile), Layers.ProjectileBack);
            Shot("SkeletonKingProjectile", typeof(SkeletonKingProjectile), Layers.ProjectileBack, Controller()
                .AddState("Hit", "Hit", "", .7f));
            Shot("SkeletonKingSpearProjectile", typeof(SkeletonKingSpearProjectile), Layers.ProjectileBack, Controller()
                .AddState("Hit", "Hit", "", .7f));
            Shot("Necromancer Drain Projectile", typeof(NecromancerDrainProjectile), Layers.Default);

            // Grenades fly by ThrowSimulation and explode where they land.
            Grenade("Grenade", typeof(GrenadeProjectile), Boom());
            Grenade("Launched Grenade", typeof(GrenadeProjectile), Boom()).GetComponent<GrenadeProjectile>().grenadeAnimationIndex = 1;
            Grenade("Launched Cluster Grenade", typeof(ClusterGrenadeProjectile), Boom());
            Grenade("Flashbang", typeof(FlashbangProjectile), Boom());
            Grenade("Mortar shell", typeof(MortarShell), Controller().AddState("Boom", "Boom", "", 1f,
                At(.1f, "onExplosionImpactTrigger"), At(.2f, "onExplosionRealDamageTrigger"),
                At(.3f, "onExplosionLessDamageTrigger"), At(.8f, "onExplosionEndTrigger")));
            Grenade("Molotov", typeof(MolotovProjectile), Fire());
            Grenade("Launched Napalm Grenade", typeof(MolotovProjectile), Fire()).GetComponent<MolotovProjectile>().grenadeAnimationIndex = 1;
            Grenade("Launched Cluster Napalm Grenade", typeof(ClusterNapalmGrenadeProjectile), Fire());

            Enemies.Register();

            // A coin that a hit knocks out of the carriage lands on the road, and a golden goblin comes for it.
            GameObject coin = EngineHost.Prefab("Coin", typeof(ThrowSimulation), typeof(Coin), typeof(SummonGoldenGoblin));
            coin.GetComponent<Coin>().coinSpawnSound = Clip("coin");
            coin.GetComponent<SummonGoldenGoblin>().goldenGoblinPrefab = Enemies.goldenGoblin;
            EngineHost.RegisterResource("Coin", coin);

            // The Skeleton King's crown falls to the ground, and the golden goblin king comes for it.
            GameObject crown = EngineHost.Prefab("Crown", typeof(Rigidbody2D), typeof(ThrowCrown), typeof(Crown), typeof(SummonGoldenGoblinKing));
            crown.AddComponent<CircleCollider2D>().With(c => { c.isTrigger = true; c.radius = .2f; });
            crown.GetComponent<Crown>().coinSpawnSound = Clip("crown");
            crown.GetComponent<SummonGoldenGoblinKing>().goldenGoblinKingPrefab = Enemies.goldenGoblinKing;
            EngineHost.RegisterResource("Crown", crown);
        }

        /// <summary>A shot: its script, a body that its script gives a velocity, a trigger collider, an Animator if its script plays one.</summary>
        private static GameObject Shot(string name, Type script, int layer, RuntimeAnimatorController animations = null, float gravity = 0f)
        {
            GameObject shot = EngineHost.Prefab(name, typeof(Rigidbody2D), script);
            shot.layer = layer;
            shot.tag = ProjectileTag;
            shot.GetComponent<Rigidbody2D>().gravityScale = gravity;
            shot.AddComponent<CircleCollider2D>().With(c => { c.isTrigger = true; c.radius = .15f; });
            if (animations != null) shot.AddComponent<Animator>().runtimeAnimatorController = animations;
            EngineHost.RegisterResource(name, shot);
            return shot;
        }

        /// <summary>A grenade: ThrowSimulation (which starts first, as its Start sets the gravity) and its script, with its explosion.</summary>
        private static GameObject Grenade(string name, Type script, RuntimeAnimatorController animations)
        {
            GameObject grenade = EngineHost.Prefab(name, typeof(ThrowSimulation), script, typeof(SoundOnExplode));
            grenade.tag = ProjectileTag;
            grenade.GetComponent<SoundOnExplode>().soundOnExplode = Clip(name + " explosion");
            grenade.AddComponent<Animator>().runtimeAnimatorController = animations;
            EngineHost.RegisterResource(name, grenade);
            return grenade;
        }

        private static RuntimeAnimatorController Boom() => Controller().AddState("Boom", "Boom", "", .5f, At(.5f, "onExplosionEndTrigger"));

        /// <summary>A fire that burns on (each flame hurts) until its script makes it small and then puts it out.</summary>
        private static RuntimeAnimatorController Fire()
        {
            RuntimeAnimatorController fire = Controller()
                .AddState("Boom", "Boom", "", .5f, At(.5f, "onFireTrigger"))
                .AddState("SmallFire", "SmallFire", "", .5f, At(.5f, "onFireTrigger"));
            fire.states[1].loop = fire.states[2].loop = true;
            return fire;
        }
    }
}
