/*
 * Adds a feeding move to the hound boss. After 2000 damage while enabled, it spawns a servant on
 * the middle spawn line, and 3 to 5 seconds later it retargets the hound onto that servant. A
 * coroutine waits until the target is reached, stuns the hound and plays the eat animation and
 * sound. After 0.15 seconds it adds the servant's consumed health to the boss unless the boss
 * died. The component then disables itself and, 1.2 seconds later, sends the hound back at the
 * carriage and asks the next-step component for the following move.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Character.Enemy.Boss.Wild_Zombie_Hound
{
	[RequireComponent(typeof(Stats))]
	public class WildZombieHoundBloodyOne : MonoBehaviour, IHitable
	{
		public GameObject BloodyZombieServant;
		public GameObject MiddleLineGameObject;
		public AudioClip ConsumeSound;

		private readonly int _summonAfterDamageTaken = 2000;
		private readonly int _eatAnimationTrigger = Animator.StringToHash("Eat");

		private Stats _stats;
		private ISpawner _middleLine;
		private EnemyTarget _enemyTarget;
		private IWZHNextStep _wildZombieHoundNextStep;
		private Animator _anim;
		private bool _enabled = true;
		private bool _bloodySpawned = false;
		private int _damageTaken = 0;
		private GameObject _bloodyOne;
		private BloodyZombieServant _bloodyZombieServant;

		private AudioSourceSoundsManager _soundsManager;
		void Awake()
		{
			_middleLine = this.MiddleLineGameObject.GetComponent<ISpawner>();
			_stats = GetComponent<Stats>();
			_anim = GetComponent<Animator>();
			_enemyTarget = GetComponent<EnemyTarget>();
			_wildZombieHoundNextStep = GetComponent<IWZHNextStep>();

			// Enabling in Awake starts the damage count at zero without needing an outside call.
			this.Enable();
		}
		void Start()
		{
			this._soundsManager = ReferenceManager.bossSoundsManager;
		}

		public void Enable() {
			this._enabled = true;
			this._damageTaken = 0;
			this._bloodySpawned = false;
		}

		public void Disable() {
			this._enabled = false;
			this._bloodySpawned = false;
		}

		public void Hit(int damage, GameObject attacker)
		{
			// Once a servant is spawned, further hits are ignored until Enable resets the flags,
			// so at most one servant appears per enable cycle.
			if (this._enabled && !this._bloodySpawned) {
				this._damageTaken += damage;
				if (this._damageTaken >= this._summonAfterDamageTaken) {
					this._bloodyOne = SummonBloodyOne();
					this._bloodySpawned = true;
					this.Invoke("GoForBlood", UnityEngine.Random.Range(3.0f, 5.0f));
				}
			}
		}

		private GameObject SummonBloodyOne() {
			return this._middleLine.Spawn(BloodyZombieServant);
		}

		private void GoForBlood() {
			// A Disable in the meantime cancels the run at the servant, but the servant stays
			// spawned.
			if (this._enabled) {
				this._enemyTarget.target = this._bloodyOne;
				StartCoroutine(GoEat());
			}
		}

		private IEnumerator GoEat() {
			this._bloodyZombieServant = _bloodyOne.GetComponent<BloodyZombieServant>();

			while(!_enemyTarget.isReached) {
				yield return new WaitForEndOfFrame();
			}

			if (this._enabled) {
				this._stats.isStunned = true;
				this._anim.SetTrigger(_eatAnimationTrigger);
				this._soundsManager.PlayOneShot(ConsumeSound);

				yield return new WaitForSeconds(0.15f);

				int health = this._bloodyZombieServant.Consume();
				if (!_stats.isDead) {
					_stats._Health += health;
				}

				this.Disable();
				this.Invoke("Consumed", 1.2f);
			}
		}

		private void Consumed() {
			if (!_stats.isDead) {
				_enemyTarget.target = ReferenceManager.carriage;
				this._wildZombieHoundNextStep.NextStep();
			}
		}
	}
}
