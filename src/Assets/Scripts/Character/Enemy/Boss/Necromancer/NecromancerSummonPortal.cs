/*
 * Keeps at most one summoned portal. Activate starts the summon animation only when no portal
 * exists, and the animation event spawns the portal through ISpawner and keeps it; because Unity's
 * null check is true for destroyed objects, IsPortalActive becomes false once the portal is
 * destroyed.
 */
using UnityEngine;

public class NecromancerSummonPortal : MonoBehaviour
{
    private Animator anim;
    public GameObject portal;
    public GameObject portalSpawnerObject;
    private ISpawner portalSpawner;

    private int summonPortalTrigger = Animator.StringToHash("SummonPortal");

    private GameObject spawnedPortal;

    public bool IsPortalActive => spawnedPortal != null;

    private void Awake()
    {
        anim = GetComponent<Animator>();
        portalSpawner = portalSpawnerObject.GetComponent<ISpawner>();
    }

    public void Activate()
    {
        if (!IsPortalActive)
            anim.SetTrigger(summonPortalTrigger);
    }

    public void onSummonPortalAnimationTrigger()
    {
        spawnedPortal = portalSpawner.Spawn(portal);
    }
}
