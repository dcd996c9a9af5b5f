namespace Example
{
    /// <summary>Scene 1: the game.</summary>
    public static class GameScreen
    {
        public static void Build()
        {
        }

        /// <summary>The game's state that the screen shows: coins, live enemies, the wave.</summary>
        public static string Status() => "";
    }
}
