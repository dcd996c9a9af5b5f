// Stand-in for the Heyzap ad network SDK, which cannot be reached here: the rewarded (incentivized) and interstitial ads.
// A fetched ad is available; showing it reports that it was shown and hidden (a rewarded one: completed). Showing one that
// was not fetched, or after a test's FailNextAd(), reports "failed". Every show uses up the fetched ad.
namespace Heyzap
{
    public delegate void AdDisplayListener(string state, string tag);

    internal class AdStandIn
    {
        private readonly string[] _shownStates;
        private AdDisplayListener _listener;
        private bool _fetched;
        private bool _failNext;

        internal AdStandIn(params string[] shownStates)
        {
            _shownStates = shownStates;
        }

        internal void SetDisplayListener(AdDisplayListener listener) { _listener = listener; }
        internal void Fetch() { _fetched = true; }
        internal bool IsAvailable() { return _fetched; }
        internal void FailNextAd() { _failNext = true; }

        internal void Show()
        {
            var failed = _failNext || !_fetched;
            _failNext = false;
            _fetched = false;
            foreach (var state in failed ? new[] { "failed" } : _shownStates)
            {
                if (_listener != null)
                    _listener(state, "default");
            }
        }
    }

    public static class HZIncentivizedAd
    {
        private static readonly AdStandIn Ad = new AdStandIn("show", "hide", "incentivized_result_complete");

        public static void SetDisplayListener(AdDisplayListener listener) { Ad.SetDisplayListener(listener); }
        public static void Fetch() { Ad.Fetch(); }
        public static bool IsAvailable() { return Ad.IsAvailable(); }
        public static void Show() { Ad.Show(); }

        // Not in the SDK: lets a test make the next Show fail.
        public static void FailNextAd() { Ad.FailNextAd(); }
    }

    public static class HZInterstitialAd
    {
        private static readonly AdStandIn Ad = new AdStandIn("show", "hide");

        public static void SetDisplayListener(AdDisplayListener listener) { Ad.SetDisplayListener(listener); }
        public static void Fetch() { Ad.Fetch(); }
        public static bool IsAvailable() { return Ad.IsAvailable(); }
        public static void Show() { Ad.Show(); }

        // Not in the SDK: lets a test make the next Show fail.
        public static void FailNextAd() { Ad.FailNextAd(); }
    }
}
