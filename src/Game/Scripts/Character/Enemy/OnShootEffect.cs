/*
 * Makes its Effect object visible when killed through IKillable, ignoring the killer.
 */
using UnityEngine;

public class OnShootEffect : MonoBehaviour, IKillable
{
    public GameObject Effect;

    public void Kill(GameObject killer)
    {
        Effect.SetActive(true);
    }
}
