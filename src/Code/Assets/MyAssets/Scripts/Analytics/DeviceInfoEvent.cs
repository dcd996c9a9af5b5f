/*
 * Sends the device-info analytics event at most once, using a static flag that is set before
 * sending.
 */
using UnityEngine.Analytics;

public static class DeviceInfoEvent
{
    private static bool _isSent = false;

    public static void SendEvent()
    {
        if (! _isSent) {
            _isSent = true;
            AnalyticsCustomEvents.DeviceInfoEvent();
        }
    }
}
