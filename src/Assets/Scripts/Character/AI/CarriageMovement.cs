/*
 * Mirrors the background's moving flag onto the carriage and horse animators and shifts the
 * bandits container in depth. It acts only on frames where the flag changes, so animator
 * parameters are not rewritten every frame.
 */
using UnityEngine;

public class CarriageMovement : MonoBehaviour {
	public GameObject banditsContainer;
	public GameObject carriage;
	public GameObject horse1;
	public GameObject horse2;

	private Animator carriageAnim;
	private Animator horse1Anim;
	private Animator horse2Anim;
	public MoveBackground moveBackground;

	/// <summary>
	/// Starts false, so a background that is still at start triggers nothing until it first begins
	/// moving.
	/// </summary>
	private bool lastMovementValue;

	private int carriageMoveAnimationBoolean = Animator.StringToHash("move");
	private int horseWalkAnimationBoolean = Animator.StringToHash("walk");

	private void Awake() {
		carriageAnim = carriage.GetComponent<Animator>();
		horse1Anim = horse1.GetComponent<Animator>();
		horse2Anim = horse2.GetComponent<Animator>();
	}

	void Update () {
		if (lastMovementValue != moveBackground.IsMoving) {
			lastMovementValue = moveBackground.IsMoving;
			TriggerChanges();
		}
	}

	private void TriggerChanges() {
		carriageAnim.SetBool(carriageMoveAnimationBoolean, lastMovementValue);
		horse1Anim.SetBool(horseWalkAnimationBoolean, lastMovementValue);
		horse2Anim.SetBool(horseWalkAnimationBoolean, lastMovementValue);
		// The container keeps its x and y. Its z goes to -999 while moving and back to 0 when
		// stopped.
		banditsContainer.transform.position = new Vector3(
			banditsContainer.transform.position.x,
			banditsContainer.transform.position.y,
			lastMovementValue ? -999 : 0
		);
	}
}
