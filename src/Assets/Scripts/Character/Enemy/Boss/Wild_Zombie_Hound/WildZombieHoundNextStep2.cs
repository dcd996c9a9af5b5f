/*
 * Same move picker, driving WildZombieHound2Summoned: a 60% chance of a carriage attack unless the
 * last move was one, otherwise a howl that resets the streak.
 */
using UnityEngine;

namespace Character.Enemy.Boss.Wild_Zombie_Hound
{
    public class WildZombieHoundNextStep2 : MonoBehaviour, IWZHNextStep
    {
        private WildZombieHound2Summoned _wildZombieHound;
        private float _simpleAttackChance = 0.6f;
        private int _sameAttackTimes = 0;

        private void Awake()
        {
            this._wildZombieHound = GetComponent<WildZombieHound2Summoned>();
        }

        public void NextStep()
        {
            // A howl follows every carriage attack, and two howls in a row happen whenever the
            // roll fails.
            if (this._sameAttackTimes < 1 && RandomChance.isSuccess(this._simpleAttackChance))
            {
                this._wildZombieHound.AttackCarriage();
                this._sameAttackTimes++;
            } else {
                this._sameAttackTimes = 0;
                this._wildZombieHound.Howl();
            }
        }
    }
}
