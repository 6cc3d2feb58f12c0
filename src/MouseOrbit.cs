/*
 * While the right mouse button is held, orbits this object around target at a fixed distance.
 * Mouse movement becomes yaw and pitch angles, which are kept in x and y between frames.
 */
using UnityEngine;

public class MouseOrbit : MonoBehaviour {

	public Transform target;
	public float distance = 10.0f;

	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;

	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;

	float x;
	float y;

	/// <summary>
	/// Seeds the angles from the starting rotation so the first drag continues from the current
	/// view. Euler y is yaw and goes into x; Euler x is pitch and goes into y.
	/// </summary>
	void Start () {
	    var angles = transform.eulerAngles;
	    x = angles.y;
	    y = angles.x > 180 ? angles.x - 360 : angles.x;
		
		// Make the rigid body not change rotation
	   	if (rigidbody) {
			rigidbody.freezeRotation = true;
		}
	}

	void Update () {
		if(Input.GetMouseButton(1)){
			if (target) {
				x += Input.GetAxis("Mouse X") * xSpeed * Time.deltaTime;
				y -= Input.GetAxis("Mouse Y") * ySpeed * Time.deltaTime;
				
				y = ClampAngle(y, yMinLimit, yMaxLimit);
				
				Quaternion rotation = Quaternion.Euler(y, x, 0);
				transform.rotation = rotation;
				
				Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
				// Places the object distance units behind the target along the rotated view; with
				// no rotation and distance 10 it sits at target.position + (0, 0, -10).
				Vector3 position = rotation * negDistance + target.position;
				
				transform.position = position;        
			}
		}
	}

	/// <summary>
	/// Wraps the angle by at most one turn and then clamps it. Only pitch goes through this, so
	/// with the defaults pitch stays within -20..80 and yaw is unbounded.
	/// </summary>
	static float ClampAngle (float angle, float min, float max) {
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		return Mathf.Clamp (angle, min, max);
	}
}
