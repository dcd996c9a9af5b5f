// Stand-in for the Heyzap ad network SDK, which cannot be reached here: the rewarded (incentivized) and interstitial ads.
namespace Heyzap
{
    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        private static AdDisplayListener _listener;
        private static bool _fetched;
        private static bool _failNext;

        public static void SetDisplayListener(AdDisplayListener listener)
        {
            _listener = listener;
        }

        public static void Fetch()
        {
            _fetched = true;
        }

        public static bool IsAvailable()
        {
            return _fetched;
        }

        // Not in the SDK: lets a test make the next Show fail.
        public static void FailNextAd()
        {
            _failNext = true;
        }

        public static void Show()
        {
            var failed = _failNext || !_fetched;
            _failNext = false;
            _fetched = false;

            if (failed)
            {
                Report("failed");
                return;
            }

            Report("show");
            Report("hide");
            Report("incentivized_result_complete");
        }

        private static void Report(string state)
        {
            if (_listener != null)
                _listener(state, "default");
        }
    }

    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        private static AdDisplayListener _listener;
        private static bool _fetched;
        private static bool _failNext;

        public static void SetDisplayListener(AdDisplayListener listener)
        {
            _listener = listener;
        }

        public static void Fetch()
        {
            _fetched = true;
        }

        public static bool IsAvailable()
        {
            return _fetched;
        }

        // Not in the SDK: lets a test make the next Show fail.
        public static void FailNextAd()
        {
            _failNext = true;
        }

        public static void Show()
        {
            var failed = _failNext || !_fetched;
            _failNext = false;
            _fetched = false;

            if (failed)
            {
                Report("failed");
                return;
            }

            Report("show");
            Report("hide");
        }

        private static void Report(string state)
        {
            if (_listener != null)
                _listener(state, "default");
        }
    }
}
