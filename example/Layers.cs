using UnityEngine;

namespace Example
{
    /// <summary>The project's layer table and collision matrix (Unity's Tags and Layers and Physics 2D settings).</summary>
    public static class Layers
    {
        public const int Default = 0;
        public const int UI = 5;
        public const int Bandit = 8;
        public const int Enemy = 9;
        public const int Ground = 10;
        public const int Projectile = 11;
        public const int ProjectileBack = 12;
        public const int Cart = 13;
        public const int FallingProjectile = 14;
        public const int DeadEnemy = 19;

        public static void Setup()
        {
            EngineHost.SetLayer(Default, "Default");
            EngineHost.SetLayer(UI, "UI");
            EngineHost.SetLayer(Bandit, "Bandit");
            EngineHost.SetLayer(Enemy, "Enemy");
            EngineHost.SetLayer(Ground, "Ground");
            EngineHost.SetLayer(Projectile, "Projectile");
            EngineHost.SetLayer(ProjectileBack, "Projectile Back");
            EngineHost.SetLayer(Cart, "Cart");
            EngineHost.SetLayer(FallingProjectile, "FallingProjectile");
            EngineHost.SetLayer(DeadEnemy, "Dead Enemy");

            // The shots' scripts hit whatever they touch: the bandits' shots meet only the enemies, the falling ones
            // the enemies and the ground, the undead's shots (Projectile Back) only the carriage.
            for (int layer = 0; layer < 32; layer++)
            {
                Physics2D.IgnoreLayerCollision(Projectile, layer, layer != Enemy);
                Physics2D.IgnoreLayerCollision(FallingProjectile, layer, layer != Enemy && layer != Ground);
                Physics2D.IgnoreLayerCollision(ProjectileBack, layer, layer != Cart);
            }
        }
    }
}
