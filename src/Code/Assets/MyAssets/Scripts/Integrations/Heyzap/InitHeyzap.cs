/*
 * Starts the Heyzap ads SDK with FLAG_NO_OPTIONS at most once; the static flag is set before
 * HeyzapAds.Start, so repeated Init calls do nothing.
 */
using UnityEngine.Analytics;
using Heyzap;

namespace Integrations.Heyzap
{
    public static class InitHeyzap
    {
        private static bool _isInit = false;

        public static void Init()
        {
            if (! _isInit) {
                _isInit = true;
                HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
            }
        }
    }
}
