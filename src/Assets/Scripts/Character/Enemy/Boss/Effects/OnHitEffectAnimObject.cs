/*
 * One-shot hit effect. Each time it is enabled it picks a random animation variant through the
 * Index parameter, then resets Index and disables itself 0.3 s later, so
 * BossShield.TriggerHitEffect can enable it again.
 */
using UnityEngine;

namespace Character.Enemy.Boss.Effects
{
    public class OnHitEffectAnimObject : MonoBehaviour
    {
        private Animator _anim;
        private readonly int _animIndex = Animator.StringToHash("Index");

        private void Awake()
        {
            _anim = GetComponent<Animator>();
        }

        private void OnEnable()
        {
            if (_anim == null)
                _anim = GetComponent<Animator>();

            // If the animator is not initialized, no disable is scheduled and the object stays
            // active.
            if (_anim.isInitialized)
            {
                // Picks variant 1 to 4, since the maximum is excluded; 0 is the value
                // DisableObject resets to.
                _anim.SetInteger(_animIndex, Random.Range(1, 5));
                Invoke(nameof(DisableObject), 0.3f);
            }
        }

        private void DisableObject()
        {
            if (_anim.isInitialized)
            {
                _anim.SetInteger(_animIndex, 0);
            }

            gameObject.SetActive(false);
        }
    }
}
