/*
 * Runs a howl phase: once StartAttack is running as a coroutine, it spawns a linked zombie hound
 * at a spawn point and a linked skeleton hound on a spawn line every second. Both are tied to the
 * shared damage buffer with a health multiplier of 2. The phase ends when hits taken while active
 * reach 2500 or Kill arrives while active. The loop then exits after its current wait and the howl
 * audio stops.
 */
using UnityEngine;
using System.Collections;

namespace Character.Enemy.Boss.Wild_Zombie_Hound
{
	public class WildZombieHoundHowl2Crap : MonoBehaviour, IHitable, IKillable
	{
		public GameObject LinkedSkeletonHound;
		public GameObject LinkedZombieHound;

		private readonly int _damageUntilInterrupt = 2500;
		private float _healthMultiplier = 2.0f;

		private Stats _stats;
		private SpawnManager _spawnManager;
		private WZHConnectedHpBuffer _wZHConnectedHpBuffer;
		private bool _active = false;
		private int _damageTaken = 0;
		private AudioSource _audioSource;

		void Awake()
		{
			_wZHConnectedHpBuffer = GetComponent<WZHConnectedHpBuffer>();
			_stats = GetComponent<Stats>();
		}

		void Start()
		{
			this._spawnManager = ReferenceManager.spawnManager;
			this._audioSource = GetComponent<AudioSource>();
		}

		public IEnumerator StartAttack() {
			Activate();

			this._audioSource.Play();

			// _active is read only after each one-second wait, so an interrupt stops spawning at
			// the next pass, not at once.
			while(_active) {
				GameObject enemy = this._spawnManager
					.SpawnAtOneOfPointsAndReturn(LinkedZombieHound);
				enemy.GetComponent<LinkEnemyToBoss>().Activate(_wZHConnectedHpBuffer, _healthMultiplier);

				enemy = this._spawnManager
					.SpawnAtOneOfLinesAndReturn(LinkedSkeletonHound);
				enemy.GetComponent<LinkEnemyToBoss>().Activate(_wZHConnectedHpBuffer, _healthMultiplier);

				yield return new WaitForSeconds(1f);
			}

			this._audioSource.Stop();
		}

		private void Activate() {
			this._active = true;
			this._damageTaken = 0;
		}

		public void Hit(int damage, GameObject attacker) {
			if (!_active) {
				return;
			}

			this._damageTaken += damage;
			if (_damageTaken >= _damageUntilInterrupt) {
				this._active = false;
			}
		}

		public void Kill(GameObject killer) {
			if (!_active) {
				return;
			}

			this._active = false;
		}
	}
}
