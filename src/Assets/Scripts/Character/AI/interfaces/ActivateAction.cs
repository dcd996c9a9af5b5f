/*
 * Static helpers that turn one named action on a GameObject (hit, kill, shoot, attack, explode,
 * stun, enrage) into calls on every component of that object implementing the matching interface.
 * Callers name an action instead of a component type, so several components on one object can each
 * react, and an object with none of them is left untouched.
 */
using UnityEngine;

public class ActivateAction {
	public static void Hit(GameObject gameObject, int damage, GameObject attacker) {
		// Each component implementing IHitable receives the same damage and attacker, in the order
		// GetComponents returns them. The other six helpers follow this same pattern.
		IHitable[] actionList = gameObject.GetComponents<IHitable>();
		if (actionList == null) { return; }
		
		foreach(IHitable action in actionList) {
			action.Hit(damage, attacker);
		}
	}

	public static void Kill(GameObject gameObject, GameObject killer) {
		IKillable[] actionList = gameObject.GetComponents<IKillable>();
		if (actionList == null) { return; }
		
		foreach(IKillable action in actionList) {
			action.Kill(killer);
		}
	}

	public static void Shoot(GameObject gameObject, Vector3 enemyPosition) {
		IShootable[] actionList = gameObject.GetComponents<IShootable>();
		if (actionList == null) { return; }
		
		foreach(IShootable action in actionList) {
			action.Shoot(enemyPosition);
		}
	}

	public static void Attack(GameObject gameObject) {
		IAttackable[] actionList = gameObject.GetComponents<IAttackable>();
		if (actionList == null) { return; }
		
		foreach(IAttackable action in actionList) {
			action.Attack();
		}
	}

	public static void Explode(GameObject gameObject) {
		IExplodable[] actionList = gameObject.GetComponents<IExplodable>();
		if (actionList == null) { return; }
		
		foreach(IExplodable action in actionList) {
			action.Explode();
		}
	}

	public static void Stun(GameObject gameObject, float duration) {
		IStunnable[] actionList = gameObject.GetComponents<IStunnable>();
		if (actionList == null) { return; }
		
		foreach(IStunnable action in actionList) {
			action.Stun(duration);
		}
	}

	public static void Enrage(GameObject gameObject) {
		IEnragable[] actionList = gameObject.GetComponents<IEnragable>();
		if (actionList == null) { return; }

		foreach(IEnragable action in actionList) {
			action.Enrage();
		}
	}
}
