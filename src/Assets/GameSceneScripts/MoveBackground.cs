/*
 * Moves the background to a target position to its left and eases it there. move sets the target
 * and resets the speed. Each physics step then covers a fraction of the remaining distance, and
 * that fraction grows by incSpeed every step. The object snaps in place once it is within 0.05
 * units.
 */
using UnityEngine;

public class MoveBackground : MonoBehaviour {
    private Vector3 endPosition;
    private bool isMoving;
    public float initSpeed = .25f;
    private float speed = .25f;
    public float incSpeed = .025f;

    public bool IsMoving {
        get {
            return isMoving;
        }
    }

    void FixedUpdate() {
        if (IsMoving) {
            // The lerp factor is speed times the fixed step, so each step closes a growing share
            // of the gap; once the factor reaches 1, Lerp lands exactly on the target.
            transform.position = Vector3.Lerp(transform.position, endPosition, speed*Time.fixedDeltaTime);
            speed += incSpeed;
            if (Vector3.Distance(transform.position, endPosition) < .05f) {
                transform.position = endPosition;
                isMoving = false;
            }
        }
    }

    // Slides the background to the left, so the carriage seems to go right.
    public void move(float distance) {
        // A move asked for while one is running is dropped, not queued.
        if (this.isMoving) {
            return;
        }
        this.endPosition = new Vector3(transform.position.x - distance, transform.position.y, transform.position.z);
        this.speed = this.initSpeed;
        this.isMoving = true;
    }
}
