/*
 * Orbits the camera around a target from mouse input. Start seeds yaw and pitch from the current
 * rotation; each LateUpdate adds mouse X to yaw, subtracts mouse Y from pitch, clamps pitch to the
 * limits, and places the camera distance units from the target.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Orbit")]
public class OrbitCam : MonoBehaviour {

	public Transform target;
	public float distance = 10.0f;

	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;

	public int yMinLimit = -20;
	public int yMaxLimit = 80;

	private float x = 0.0f;
	private float y = 0.0f;


	public static float ClampAngle( float angle, float min, float max )
	{
		// Wraps only one turn before clamping, e.g. -370 becomes -10, which stays inside -20..80.
		if ( angle < -360 )
			angle += 360;
		if ( angle > 360 )
			angle -= 360;
		return Mathf.Clamp( angle, min, max );
	}

	// Update is called once per frame
	public void LateUpdate () {
		
		if( target != null )
		{
			x += Input.GetAxis("Mouse X") * xSpeed * 0.02f ;
			y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f ;			
			
			y = ClampAngle(y, yMinLimit, yMaxLimit);
			
			Quaternion rotation = Quaternion.Euler(y, x, 0);

			// Rotating (0,0,-distance) puts the camera behind the target along its own forward
			// axis, so it keeps facing the target.
			Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position; 
			
			transform.rotation = rotation;
			transform.position = position;
		}
	}
	
	// Use this for initialization
	public void Start () {
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;

		// Make the rigid body not change rotation
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
	}
}
