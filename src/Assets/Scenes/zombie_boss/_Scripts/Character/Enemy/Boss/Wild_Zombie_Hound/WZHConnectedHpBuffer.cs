/*
 * Pools damage reported by linked enemies and, one second after the first hit of a batch, applies
 * the sum divided by DamageReduction to this object as one hit credited to the latest attacker.
 */
using UnityEngine;

namespace Character.Enemy.Boss.Wild_Zombie_Hound
{
	public class WZHConnectedHpBuffer : MonoBehaviour
	{
		private GameObject _attacker;
		private int _damageBuffer = 0;
		public int DamageReduction = 3;

		public void CollectDamage(int damage, GameObject attacker) {
			this._attacker = attacker;

			if (this._damageBuffer == 0) {
				this.Invoke("DoDamage", 1.0f);
			}

			this._damageBuffer += damage;
		}

		private void DoDamage() {
			// Integer division drops the remainder: 10 buffered with a reduction of 3 deals 3.
			ActivateAction.Hit(gameObject, this._damageBuffer / DamageReduction, this._attacker);
			this._damageBuffer = 0;
		}
	}
}
