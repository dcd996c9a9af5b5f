/*
 * Buffers Animator triggers so queued ones fire only while the base layer is not in a state tagged
 * "Casting", and publishes that casting flag through Stats for other components. Force methods set
 * triggers at once, bypassing the queue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class BanditAnimationQueue : MonoBehaviour {

	private Animator anim;
	private Stats stats;
	private Queue animationQueue = new Queue();
	private int resetTrigger = Animator.StringToHash("Reset");
	
	void Awake () {
		stats = GetComponent<Stats>();
		anim = GetComponent<Animator>();
	}

	void FixedUpdate() {
		// Refreshed every fixed step, so TryReset and other readers see the value from the last
		// step.
		stats.isCasting = anim.GetCurrentAnimatorStateInfo(0).IsTag("Casting");
		// At most one queued trigger is released per fixed step, in the order queued.
		if (!stats.isCasting && animationQueue.Count > 0) {
			anim.SetTrigger((int) animationQueue.Dequeue());
		}
	}

	public void QueueTrigger(int trigger) {
		animationQueue.Enqueue(trigger);
	}

	public void ForceTrigger(int trigger) {
		anim.SetTrigger(trigger);
	}

	public void QueueReset() {
		animationQueue.Enqueue(resetTrigger);
	}

	public void ForceReset() {
		anim.SetTrigger(resetTrigger);
	}

	public void TryReset() {
		if (!stats.isCasting) {
			anim.SetTrigger(resetTrigger);
		}
	}

	public void ResetTrigger(int trigger) {
		anim.ResetTrigger(trigger);
	}

	public void ClearQueue() {
		animationQueue.Clear();
	}

	public void SetBoolean(int boolean, bool value) {
		anim.SetBool(boolean, value);
	}
}
