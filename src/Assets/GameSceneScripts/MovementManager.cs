/*
 * Moves the scene on to its next stage. moveToNextStage starts a coroutine that first reparents
 * leftover enemies and projectiles under a container. It then moves the camera left while the
 * background scrolls, waits for both to stop, moves the camera right and waits again. IsMoving
 * stays true from the call until that second wait ends.
 */
using UnityEngine;

public class MovementManager : MonoBehaviour
{
    public MoveBackground moveBackground;
    public MoveCameraForCreditsView moveCamera;
    public GameObject trashContainer;
    private bool isMoving = false;

    /// <summary>
    /// Marks that no background distance has been read yet; the first read of
    /// BackgroundMoveDistance clears it.
    /// </summary>
    private bool first = true;

    private bool IsMovingDependencies
    {
        get
        {
            return moveCamera.IsMoving || moveBackground.IsMoving;
        }
    }

    public bool IsMoving
    {
        get
        {
            return isMoving || IsMovingDependencies;
        }
    }

    /// <summary>
    /// Reading this getter has a side effect, so it is read once per Move. The first read returns
    /// three camera sizes and clears first. Later reads multiply by 2, 3 or 4, because the int
    /// overload of Random.Range excludes its maximum. With CameraSize 5 that gives 15 first, then
    /// 10, 15 or 20.
    /// </summary>
    private float BackgroundMoveDistance
    {
        get
        {
            if (first)
            {
                first = false;
                return moveCamera.CameraSize * 3;
            }
            return moveCamera.CameraSize * Random.Range(2, 5);
        }
    }

    public void moveToNextStage()
    {
        // Set before the coroutine starts, so IsMoving is already true before the camera or
        // background report any movement.
        isMoving = true;

        StartCoroutine(Move());
    }

    private System.Collections.IEnumerator Move()
    {
        CollectTrashToContainer();

        // Move Camera
        moveCamera.moveLeft();

        // Move background
        moveBackground.move(BackgroundMoveDistance);

        while (IsMovingDependencies)
        {
            yield return null;
        }

        // The return leg starts only after both the camera and the background have stopped from
        // the first leg.
        moveCamera.moveRight();

        while (IsMovingDependencies)
        {
            yield return null;
        }

        isMoving = false;
    }

    private void CollectTrashToContainer()
    {
        PutToTrashContainer(GameObject.FindGameObjectsWithTag("Enemy"));
        PutToTrashContainer(GameObject.FindGameObjectsWithTag("Projectile or Grenade"));
    }

    private void PutToTrashContainer(GameObject[] gameObjects)
    {
        foreach (GameObject gameObject in gameObjects)
        {
            gameObject.transform.parent = trashContainer.transform;
        }
    }
}
