/*
 * Each frame sets the camera's z to one less than the target's, keeping x and y.
 */
using UnityEngine;

public class CameraFollowZOnly : MonoBehaviour {

	public Transform target;
	private float steercamera;
	
	private Transform mytr;
	
	public void Start()
	{
		mytr = transform;
	}

	public void Update () 
	{
		mytr.position = new Vector3(mytr.position.x, mytr.position.y, target.position.z - 1);
	}
}
