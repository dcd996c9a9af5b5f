/*
 * Previews a throw by placing a pooled row of points along the same arc formula that
 * ThrowSimulation uses. Start creates presentationPoints hidden points. Activate stores the angle,
 * gravity, start point and a target object to follow. After that, Update redraws the arc every
 * frame from the target's current position until Deactivate hides the points. Drawing and
 * Deactivate both rely on the pool that Start builds.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThrowTrajectoryPresentation : MonoBehaviour {
	
	public int presentationPoints = 10;
	public GameObject TrajectoryPointPrefeb;
	
	private Vector3 startPosition;
	private Vector3 targetPosition;
	private GameObject targetToFallow;
	private List<GameObject> trajectoryPoints;

	private bool active = false;
	private float firingAngle = 55.0f;
	private float gravityMultiplyer = 1.5f;
	private float gravity = 9.8f;
	
	// Use this for initialization
	void Start () {
		gravity *= gravityMultiplyer;
		trajectoryPoints = new List<GameObject> ();
		for (int i = 0; i < presentationPoints; i++) {
			GameObject new_point = Instantiate(TrajectoryPointPrefeb);
			new_point.SetActive(false);
			trajectoryPoints.Insert(i, new_point);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (active) {
			SimulateProjectileTrajectory();
		}
	}
	
	void SimulateProjectileTrajectory()
	{
		targetPosition = targetToFallow.transform.position;
        float target_Distance = Vector3.Distance (startPosition, targetPosition);
        float projectile_Velocity = target_Distance / (Mathf.Sin(2 * firingAngle * Mathf.Deg2Rad) / gravity);
        float Vx = Mathf.Sqrt(projectile_Velocity) * Mathf.Cos(firingAngle * Mathf.Deg2Rad);
        float Vy = Mathf.Sqrt(projectile_Velocity) * Mathf.Sin(firingAngle * Mathf.Deg2Rad);
        float flightDuration =  target_Distance / Vx;
        float elapse_time = 0.0f;

        // Example: a 1 s flight with 10 points gives a step of 0.1 s; the first point sits one
        // step from the start, and the last lands at the end of the flight.
        float step = flightDuration / presentationPoints;

        Vector3 tempPosition = startPosition;
        for (int i = 0; i < presentationPoints; i++) {
        	Transform currentPointTransform = trajectoryPoints[i].transform;
        	// Each point advances by the velocity at the start of its step, the same update
        	// ThrowSimulation applies per frame, and z is forced to 0.
        	tempPosition = new Vector3(tempPosition.x + Vx * step, tempPosition.y + (Vy - (gravity * elapse_time)) * step, 0);
        	currentPointTransform.position = tempPosition;
        	trajectoryPoints[i].SetActive(true);
        	elapse_time += step;
        }
	}
	
	public void Activate(float angle, float gMultiplyer, Vector3 startingPosition, GameObject target) {
		
		firingAngle = angle;
        gravityMultiplyer = gMultiplyer;
        // Rebuilt from 9.8 rather than multiplied, so repeated calls do not compound.
        gravity = 9.8f * gravityMultiplyer;
        startPosition = startingPosition;
        targetToFallow = target;
        
        active = true;
	}
	
	public void Deactivate() {
		active = false;
		
		for (int i = 0; i < presentationPoints; i++) {
        	trajectoryPoints[i].SetActive(false);
		}
	}
	
}
