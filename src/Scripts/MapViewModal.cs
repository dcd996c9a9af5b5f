/*
 * Keeps map-view modals mutually exclusive: when one modal is enabled it broadcasts through the
 * shared manager, and every other modal that has subscribed hides itself.
 */
using UnityEngine;

public class MapViewModal : MonoBehaviour
{
    private MapViewModalsManager _mapViewModalsManager;
    private bool _amINotifier;

    private void Start()
    {
        _mapViewModalsManager = MapViewModalsManager.Instance;
        _mapViewModalsManager.OnModalOpened += OtherModalOpened;
    }

    private void OtherModalOpened()
    {
        if (!_amINotifier)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The manager is also looked up here because Unity calls OnEnable before Start, so the Start
    /// lookup may not have run yet.
    /// </summary>
    private void OnEnable()
    {
        if (_mapViewModalsManager == null)
        {
            _mapViewModalsManager = MapViewModalsManager.Instance;
        }

        // The flag is raised around Notify because this modal's own handler runs inside the same
        // broadcast, and the flag stops it from hiding itself.
        _amINotifier = true;
        _mapViewModalsManager.Notify();
        _amINotifier = false;
    }
}
