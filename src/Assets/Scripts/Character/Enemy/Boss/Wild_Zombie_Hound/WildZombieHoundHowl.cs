/*
 * Runs the hound's howl phase. StartAttack, run as a coroutine, opens an interrupt bar of 2500 and
 * each second spawns a linked zombie hound and skeleton hound tied to the shared damage buffer.
 * Hits while active fill the bar. Reaching 2500, or a Kill while active, closes the bar and ends
 * the loop after its current one-second wait, stopping the howl audio.
 */
using System.Collections;
using UnityEngine;

namespace Character.Enemy.Boss.Wild_Zombie_Hound
{
	public class WildZombieHoundHowl : MonoBehaviour, IHitable, IKillable
	{
		public GameObject LinkedSkeletonHound;
		public GameObject LinkedZombieHound;

		private readonly int _damageUntilInterrupt = 2500;
		private float _healthMultiplier = 1.5f;

		private Stats _stats;
		private BossFightGuiController _guiController;
		private SpawnManager _spawnManager;
		private WZHConnectedHpBuffer _wZHConnectedHpBuffer;
		private bool _active = false;
		private int _damageTaken = 0;
		private AudioSource _audioSource;

		void Awake()
		{
			_guiController = GetComponent<BossFightGuiController>();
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

			// Remaining health scales the phase: at 12000 the buffer divisor becomes 4 and linked
			// enemies get multiplier 2.0; at 9000 the multiplier becomes 2.5; above 20000 the
			// defaults stay.
			int healthLeft = _stats.Health;

			if (healthLeft <= 15000) {
				_wZHConnectedHpBuffer.DamageReduction = 4;
			}

			if (healthLeft <= 10000) {
				_healthMultiplier = 2.5f;
			} else if (healthLeft <= 20000) {
				_healthMultiplier = 2.0f;
			}

			this._audioSource.Play();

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
			this._guiController.ActivateInterruptBar(_damageUntilInterrupt);
		}

		public void Hit(int damage, GameObject attacker) {
			if (!_active) {
				return;
			}

			this._damageTaken += damage;
			// The bar fills by each raw hit, while the interrupt check uses the running total that
			// Activate resets.
			_guiController.FillInterruptBar(damage);
			if (_damageTaken >= _damageUntilInterrupt) {
				this._active = false;
				_guiController.DeactivateInterruptBar();
			}
		}

		public void Kill(GameObject killer) {
			if (!_active) {
				return;
			}

			_guiController.DeactivateInterruptBar();
			this._active = false;
		}
	}
}
