/*
 * Hitbox for a boss's shield. A hit is forwarded unchanged to ShieldOwner through
 * ActivateAction.Hit, shows one random hit effect and plays a sound, and projectiles that touch
 * its trigger collider are destroyed.
 */
using UnityEngine;

namespace Character.Enemy.Boss
{
    public class BossShield : MonoBehaviour, IHitable
    {
        public GameObject[] AllEffects;
        public GameObject ShieldOwner;
        private AudioSourceSoundsManager _soundsManager;
        public AudioClip SoundOnHit;

        private void Start()
        {
            _soundsManager = ReferenceManager.bossSoundsManager;
        }
        
        public void Hit(int damage, GameObject attacker)
        {
            TriggerHitEffect();
            // The damage is passed on unchanged; any reduction is left to the owner's Hit, such as
            // ArmoredSkeleton.ReduceDamage.
            ActivateAction.Hit(ShieldOwner, damage, attacker);
            _soundsManager.PlayOneShot(SoundOnHit);
        }

        public void TriggerHitEffect()
        {
            // A hidden shield shows no effect, which ArmoredSkeleton.Hit relies on when it calls
            // this on every hit.
            if (gameObject.activeSelf)
            {
                // The integer overload of Random.Range excludes its maximum, so any index from 0
                // to Length - 1 can be picked; an empty array throws IndexOutOfRangeException.
                AllEffects[Random.Range(0, AllEffects.Length)].SetActive(true);
            }
        }

        private void OnTriggerEnter2D(Collider2D col)
        {
            // Blocks shots on both projectile layers by destroying them on contact.
            if (col.gameObject.layer == LayerMask.NameToLayer("Projectile") ||
                col.gameObject.layer == LayerMask.NameToLayer("FallingProjectile"))
            {
                Destroy(col.gameObject);
            }
        }
    }
}
