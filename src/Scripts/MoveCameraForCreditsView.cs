/*
 * Slides an orthographic camera sideways by multiples of cameraSize and eases it toward the target
 * in FixedUpdate, with a speed that grows each step. It also keeps a canvas object's x aligned
 * with the camera. moveLeft and moveRight set the target and start a coroutine that waits for
 * movement to end, then snaps the camera and canvas onto the target. finishMovement ends movement
 * early, so that snap happens on the next frame. Move requests made while the camera is already
 * moving are ignored.
 */
using UnityEngine;
using System.Collections;

public class MoveCameraForCreditsView : MonoBehaviour {
    private Vector3 endPosition;
    private Camera cam;
    private bool isMoving;
    private float cameraSize;
    public float initSpeed = .25f;
    private float speed = .25f;
    public float incSpeed = .025f;
    public GameObject CanvasObject;

    public bool IsMoving {
        get {
            return isMoving;
        }
    }

    public float CameraSize {
        get {
            return cameraSize;
        }
    }

    // Use this for initialization
    void Awake () {
        cam = GetComponent<Camera>();
        // orthographicSize is half the view height, so this works out to orthographicSize times
        // the aspect ratio, which is half the visible width. For example, size 5 at 1920x1080
        // gives about 8.89.
        this.cameraSize = cam.orthographicSize * 2f * Screen.width / Screen.height / 2f;
	}

    void FixedUpdate() {
        if (IsMoving) {
            // The canvas takes the camera's x from before this step's Lerp, so it trails by one
            // step. The two-argument Vector3 sets z to 0.
            this.CanvasObject.transform.position = new Vector3(cam.transform.position.x, CanvasObject.transform.position.y);
            // t equals speed*fixedDeltaTime, and it grows each step as speed rises. For example,
            // speed .25 with a fixedDeltaTime of .02 moves the camera 0.5% of the remaining
            // distance. Once t reaches 1, Lerp lands exactly on the target.
            this.cam.transform.position = Vector3.Lerp(cam.transform.position, endPosition, speed*Time.fixedDeltaTime);
            speed += incSpeed;
            // Lerp with a small t only approaches the target and never reaches it, so movement
            // stops within 0.05 units. Move then snaps the rest of the way.
            if (Vector3.Distance(cam.transform.position, endPosition) < .05f) {
                isMoving = false;
            }
        }
    }

    public void moveLeftInstant(int times = 1) {
        cam.transform.position = new Vector3(cam.transform.position.x - this.cameraSize * times, cam.transform.position.y, cam.transform.position.z);
    }

    public void moveLeft(int times = 1) {
        if (this.isMoving)  {
            return;
        }
        this.endPosition = new Vector3(cam.transform.position.x - this.cameraSize * times, cam.transform.position.y, cam.transform.position.z);
        this.speed = this.initSpeed;
        this.isMoving = true;
        StartCoroutine(Move());
    }

    public void moveRight(int times = 1) {
        if (this.isMoving) { 
            return;
        }
        this.endPosition = new Vector3(cam.transform.position.x + this.cameraSize * times, cam.transform.position.y, cam.transform.position.z);
        this.speed = this.initSpeed;
        this.isMoving = true;
        StartCoroutine(Move());
    }

    public void finishMovement()
    {
        isMoving = false;
    }

    IEnumerator Move() {
        while (IsMoving) {
            yield return null;
        }
        cam.transform.position = endPosition;
        this.CanvasObject.transform.position = new Vector3(cam.transform.position.x, CanvasObject.transform.position.y);
    }
}
