/*
 * Lets an object follow the cursor horizontally within a range while active. Activate puts it back
 * at its starting position, opens its allowed x span by range to the right or left, and moves it
 * to the skill sorting layer. Update then clamps the cursor x into that span every frame.
 * Deactivate stops the following and restores the default layer.
 */
using UnityEngine;

public class SkillPositionDragHelper : MonoBehaviour
{
    public bool moveRight = true;

    private bool active;
    private float minX;
    private float maxX;
    private Renderer rendr;
    private string defaultLayerName = "Default";
    private string skillAreaLayerName = "Projectile Back";
    private Vector3 startingPosition;

    /// <summary>
    /// Fetched in Awake because Start calls Deactivate, which sets this renderer's sorting layer.
    /// </summary>
    void Awake()
    {
        rendr = gameObject.GetComponent<Renderer>();
    }

    // Use this for initialization
    void Start()
    {
        startingPosition = transform.position;
        Deactivate();
        minX = transform.position.x;
        // Starts with an empty span at the start x. Activate opens only one side and keeps the
        // other bound there.
        maxX = minX;
    }

    // Update is called once per frame
    void Update()
    {
        if (active)
        {
            transform.position = new Vector3(Mathf.Min(Mathf.Max(Cursor.Position.x, minX), maxX), transform.position.y);
        }
    }

    private void Reset()
    {
        transform.position = startingPosition;
    }

    /// <summary>
    /// Only the moving side is recomputed, measured from the fixed side. With start x 2, range 5
    /// and moving right, x stays within 2 to 7, so a cursor at 9 places the object at 7.
    /// </summary>
    public void Activate(float range)
    {
        Reset();

        if (!moveRight)
        {
            minX = maxX - range;
        }
        else
        {
            maxX = minX + range;
        }
        active = true;
        rendr.sortingLayerName = skillAreaLayerName;
    }

    public void Deactivate()
    {
        active = false;
        rendr.sortingLayerName = defaultLayerName;
    }
}
