/*
 * Moves an object along a ballistic arc to a target point over several frames, then passes it to
 * ActivateAction.Explode.
 */
using UnityEngine;
using System.Collections;

public class ThrowSimulation : MonoBehaviour
{	
	private Vector3 targetPosition;
	
	public float firingAngle = 55.0f;
    public float gravityMultiplyer = 1.5f;
    private float gravity = 9.8f;

    void Awake ()
    {
    	// The default multiplier of 1.5 gives 14.7.
    	gravity *= gravityMultiplyer;
    }

    public void ThrowToTarget(Vector3 tPosition) {
	
    	targetPosition = tPosition;
        StartCoroutine(SimulateProjectile());
    }
	
	IEnumerator SimulateProjectile()
    {
        float target_Distance = Vector3.Distance (transform.position, targetPosition);
        // Holds the launch speed squared, d·g/sin(2θ). For d 5 at 55 degrees and g 14.7 it is
        // about 78, which gives Vx 5.07, Vy 7.24 and a flight of 0.99 s. A distance of 0 gives a
        // NaN duration, so the loop is skipped.
        float projectile_Velocity = target_Distance / (Mathf.Sin(2 * firingAngle * Mathf.Deg2Rad) / gravity);
        float Vx = Mathf.Sqrt(projectile_Velocity) * Mathf.Cos(firingAngle * Mathf.Deg2Rad);
        float Vy = Mathf.Sqrt(projectile_Velocity) * Mathf.Sin(firingAngle * Mathf.Deg2Rad);
        float flightDuration =  target_Distance / Vx;
        float elapse_time = 0.0f;

        while (elapse_time < flightDuration)
        {
        	transform.Translate(Vx * Time.deltaTime, (Vy - (gravity * elapse_time)) * Time.deltaTime, 0);
        	
        	elapse_time += Time.deltaTime;

        	yield return null;
        }
        
        // Per-frame steps land near the target but not exactly on it, so the position is set
        // directly.
        transform.position = targetPosition;
        ActivateAction.Explode(gameObject);
    }
}
