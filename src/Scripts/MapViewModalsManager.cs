/*
 * Relays a "modal opened" signal. Awake publishes the static Instance, and Notify calls every
 * OnModalOpened handler, doing nothing when none exist.
 */
using UnityEngine;

public class MapViewModalsManager : MonoBehaviour
{
    public static MapViewModalsManager Instance;

    public delegate void ModalOpened();
    public event ModalOpened OnModalOpened;

    private void Awake()
    {
        Instance = GetComponent<MapViewModalsManager>();
    }

    public void Notify()
    {
        if (OnModalOpened != null)
        {
            OnModalOpened.Invoke();
        }
    }
}
