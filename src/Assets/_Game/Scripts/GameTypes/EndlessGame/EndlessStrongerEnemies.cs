/*
 * Raises the global enemy stat bonuses after a continued boss wave. The additions build up across
 * calls, since nothing here resets them.
 */
namespace Game.GameTypes.EndlessGame
{
    public static class EndlessStrongerEnemies
    {
        public static void MakeStronger(int waveNumber)
        {
            AddHealth(waveNumber);
            AddDamage(waveNumber);
        }

        private static void AddHealth(int waveNumber)
        {
            // Health stops growing after wave 50. Each earlier call adds 10, 20 or 30 by
            // difficulty, and any value other than easy or normal gets 30.
            if (waveNumber > 50) return;
            if (GameDifficultiesService.Current == "easy")
            {
                ReferenceManager.statsGlobalAdditional.Health += 10;
            }
            else if (GameDifficultiesService.Current == "normal")
            {
                ReferenceManager.statsGlobalAdditional.Health += 20;
            }
            else    // hard
            {
                ReferenceManager.statsGlobalAdditional.Health += 30;
            }
        }
        

        private static void AddDamage(int waveNumber)
        {
            // Adds a base of 2 plus one more per threshold reached: wave 25 adds 4, and wave 30 or
            // later adds 5.
            ReferenceManager.statsGlobalAdditional.Damage += 2;
            if (waveNumber >= 10) ReferenceManager.statsGlobalAdditional.Damage += 1;
            if (waveNumber >= 20) ReferenceManager.statsGlobalAdditional.Damage += 1;
            if (waveNumber >= 30) ReferenceManager.statsGlobalAdditional.Damage += 1;
        }
    }
}
