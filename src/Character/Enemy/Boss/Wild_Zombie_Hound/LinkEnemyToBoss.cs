/*
 * Links an ordinary enemy to a WZHConnectedHpBuffer. Once Activate has run, every hit this
 * component receives is passed to the buffer's CollectDamage, and the enemy's own health is scaled
 * by a multiplier. The first Activate applies the scaling once, whether it comes before or after
 * Start. If Activate runs first, Start does the scaling; if Start runs first, Activate scales
 * immediately. Before Activate, or with a null connector, Hit does nothing.
 */
using UnityEngine;

namespace Character.Enemy.Boss.Wild_Zombie_Hound
{
    public class LinkEnemyToBoss : MonoBehaviour, IHitable // It connects {enemy and buffer of boss} and collects damage for boss
    {
        #region Fields
        private Stats _stats;

        private bool _active;
        /// <summary>
        /// Tells Activate whether _stats has been fetched yet. Without this, Activate would have
        /// nothing to scale.
        /// </summary>
        private bool _startExecuted;

        private float _healthMultiplier;

        private WZHConnectedHpBuffer _connector;
        #endregion

        #region Unity Methods

        private void Start()
        {
            _stats = GetComponent<Stats>();
            
            if (_active)
            {
                // Example: 400 health with a multiplier of 1.5 gives 600. The int cast truncates
                // any fraction.
                _stats._Health = (int)(_stats._Health * _healthMultiplier);
            }

            _startExecuted = true;
        }
        #endregion

        #region Public Methods

        public void Activate(WZHConnectedHpBuffer connector, float healthMultiplier)
        {
            _connector = connector;
            _healthMultiplier = healthMultiplier;
            if (_startExecuted)
            {
                // Each Activate call made after Start multiplies the current health again.
                _stats._Health = (int)(_stats._Health * _healthMultiplier);
            }

            _active = true;
        }

        public void Hit(int damage, GameObject attacker)
        {
            if (!_active)
            {
                return;
            }

            if (_connector == null)
            {
                return;
            }
            
            _connector.CollectDamage(damage, attacker);
        }
        #endregion
        
   }
}
