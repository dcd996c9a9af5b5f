/*
 * Plays the Skeleton King's one-shot sound effects through the shared boss sounds manager. Each
 * handler plays a single clip assigned in the Inspector. Nothing in these files calls the
 * handlers, so they are reached by name, which is how Unity animation events invoke methods on the
 * same GameObject. The manager reference is set in Start, so handlers can only play clips after
 * Start has run.
 */
using UnityEngine;

namespace Character.Enemy.Boss.Skeleton_King
{
    public class SkeletonKingSounds : MonoBehaviour
    {
        #region Fields
        
        /// <summary>
        /// Shared with the other boss scripts through ReferenceManager.
        /// </summary>
        private AudioSourceSoundsManager _soundsManager;
        
        public AudioClip GlassBreakSound;
        public AudioClip PortalOpen;
        public AudioClip PortalClose;
        public AudioClip Consume;

        public AudioClip Swing;
        public AudioClip StaffHit;
        public AudioClip SpellCast;
        public AudioClip SpellSummon;

        #endregion

        #region Unity Methods

        private void Start()
        {
            _soundsManager = ReferenceManager.bossSoundsManager;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Being private does not stop Unity animation events or SendMessage from calling these
        /// methods, because both find methods by name.
        /// </summary>
        private void OnGlassBreakAnimationTrigger()
        {
            _soundsManager.PlayOneShot(GlassBreakSound);
        }
        
        private void OnPortalOpenAnimationTrigger()
        {
            _soundsManager.PlayOneShot(PortalOpen);
        }
        
        private void OnPortalCloseAnimationTrigger()
        {
            _soundsManager.PlayOneShot(PortalClose);
        }
        
        private void OnConsumeAnimationTrigger()
        {
            _soundsManager.PlayOneShot(Consume);
        }
        
        private void OnAttackSwingAnimationTrigger()
        {
            _soundsManager.PlayOneShot(Swing);
        }
        
        private void OnStaffHitAnimationTrigger()
        {
            _soundsManager.PlayOneShot(StaffHit);
        }
        
        private void OnSpellCastAnimationTrigger()
        {
            _soundsManager.PlayOneShot(SpellCast);
        }
        
        private void OnSummonSpellAnimationTrigger()
        {
            _soundsManager.PlayOneShot(SpellSummon);
        }
        #endregion

    }
}
