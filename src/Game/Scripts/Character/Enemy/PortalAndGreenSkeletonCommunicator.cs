/*
 * Relays only the first Kill, Attack or Shoot on a green skeleton to its portal's
 * GreenSkeletonDied, using _dead as the guard. PortalGreenSkeletons assigns the portal reference
 * when it spawns the skeleton.
 */
using UnityEngine;

namespace Character.Enemy
{
    public class PortalAndGreenSkeletonCommunicator : MonoBehaviour, IAttackable, IKillable, IShootable
    {
        [HideInInspector]
        public PortalGreenSkeletons PortalGreenSkeletons;

        private bool _dead;

        private void IAmAboutToDie()
        {
            if (_dead) return;
            
            _dead = true;

            PortalGreenSkeletons.GreenSkeletonDied();
        }

        public void Kill(GameObject killer)
        {
            IAmAboutToDie();
        }

        public void Attack()
        {
            IAmAboutToDie();
        }

        public void Shoot(Vector3 targetPosition)
        {
            IAmAboutToDie();
        }
    }
}
