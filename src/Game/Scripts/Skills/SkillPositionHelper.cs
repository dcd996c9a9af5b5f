/*
 * Moves its object in a straight line from where it stood at Start, at a given velocity, until it
 * has covered a given range. At that point it places the object exactly at that range and stops.
 * Activate first snaps back to the start, then sets range and velocity and moves the renderer to
 * the "Projectile Back" sorting layer. Deactivate stops movement and returns the renderer to
 * "Default". Start records the origin and deactivates, so the origin is only known once Start has
 * run.
 */
using UnityEngine;

public class SkillPositionHelper : MonoBehaviour
{
    private bool moving;
    private float range;
    private Vector2 velocity;
    private Renderer rendr;
    private string defaultLayerName = "Default";
    private string skillAreaLayerName = "Projectile Back";
    private Vector3 startingPosition;

    void Awake()
    {
        rendr = gameObject.GetComponent<Renderer>();
    }

    // Use this for initialization
    void Start()
    {
        startingPosition = transform.position;
        Deactivate();
    }

    // Update is called once per frame
    void Update()
    {
        if (!moving)
        {
            return;
        }

        // Only x and y advance, by velocity times the frame time, so the movement does not depend
        // on frame rate and z is kept.
        Vector3 position = new Vector3(
            transform.position.x + velocity.x * Time.deltaTime,
            transform.position.y + velocity.y * Time.deltaTime,
            transform.position.z
        );

        float distance = Vector3.Distance(startingPosition, position);
        if (distance >= range)
        {
            // Pulls an overshoot back onto the range: with range 5 and a step landing 5.5 away, k
            // is about 0.909, which places the object 5 units out along the same direction.
            float k = range / distance;
            position = new Vector3(
                startingPosition.x + (position.x - startingPosition.x) * k,
                startingPosition.y + (position.y - startingPosition.y) * k,
                position.z
            );
            moving = false;
        }

        transform.position = position;
    }

    private void Reset()
    {
        transform.position = startingPosition;
    }

    public void Activate(float range, Vector2 velocity)
    {
        Reset();

        this.range = range;
        this.velocity = velocity;
        moving = true;
        rendr.sortingLayerName = skillAreaLayerName;
    }

    public void Deactivate()
    {
        moving = false;
        rendr.sortingLayerName = defaultLayerName;
    }
}
