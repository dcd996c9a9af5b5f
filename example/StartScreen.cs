namespace Example
{
    /// <summary>Scene 0: the start screen.</summary>
    public static class StartScreen
    {
        public static void Build()
        {
        }
    }
}
