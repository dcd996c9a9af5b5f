// Stand-in for the Heyzap ad network SDK, which cannot be reached here: it records that it started.
namespace Heyzap
{
    public class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static bool Started { get; private set; }
        public static string PublisherId { get; private set; }

        public static void Start(string publisher_id, int options)
        {
            Started = true;
            PublisherId = publisher_id;
        }

        /// <summary>No ad is ever on screen to close here.</summary>
        public static bool OnBackPressed()
        {
            return false;
        }
    }
}
