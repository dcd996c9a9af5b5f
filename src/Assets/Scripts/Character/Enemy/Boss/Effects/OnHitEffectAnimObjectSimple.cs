/*
 * Turns its object off 0.15 seconds after every enable, so it works as a short flash that can be
 * shown again and again.
 */
using UnityEngine;

namespace Character.Enemy.Boss.Effects
{
    public class OnHitEffectAnimObjectSimple : MonoBehaviour
    {
        private void OnEnable()
        {
            Invoke(nameof(DisableObject), 0.15f);
        }

        private void DisableObject()
        {
            gameObject.SetActive(false);
        }
    }
}
