namespace Example
{
    /// <summary>The prefabs under Resources, registered by the names that Resources.Load asks for.</summary>
    public static class Prefabs
    {
        public static void Register()
        {
        }
    }
}
