/*
 * Keeps the camera at a set z distance from a target each frame and leaves x and y alone.
 * ChangeTarget makes that distance grow. ChangeToPlayer switches to the object tagged Enemy with a
 * sliding, turning transition and later parents the camera to it. Stop freezes the z follow.
 */
using UnityEngine;
using System.Collections;

public class CameraFollowPlayer : MonoBehaviour {
	
	public GameObject target;
	
	private Transform targettrans;
	private Transform myTransform;
	private float distance = 0.0f;
	private bool changedistance = false;
	private bool changetoRival = false;
	private bool stopfollowing = false;
	private bool changeposrot = false;
	// Use this for initialization
	public void Start () {
		distance = 4.87f;
		targettrans = target.transform;
		myTransform = transform;
	}
	
	// Update is called once per frame
	public void Update () {
		if(stopfollowing == false)
		{
			myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, targettrans.position.z + distance);
		}
		
		if(changedistance == true)
		{
			// Grows by 0.1 per frame up to 14, about 92 frames from the starting 4.87; it stops
			// growing once ChangeToPlayer has run.
			if(distance < 14 && changetoRival == false)
				distance = distance + 0.1f;
		}
		
		if(changeposrot == true)
		{
			// Each step moves 5 units or degrees per second, until x reaches -1, yaw falls to 163
			// and roll rises to 8.
			if(myTransform.position.x > -1)
			myTransform.position = new Vector3(myTransform.position.x - Time.deltaTime * 5, myTransform.position.y, myTransform.position.z);
			if(myTransform.eulerAngles.y > 163)
				myTransform.eulerAngles = new Vector3(myTransform.eulerAngles.x, myTransform.eulerAngles.y - Time.deltaTime * 5, myTransform.eulerAngles.z);
			if(myTransform.eulerAngles.z < 8)
				myTransform.eulerAngles = new Vector3(myTransform.eulerAngles.x, myTransform.eulerAngles.y, myTransform.eulerAngles.z + Time.deltaTime * 5);
		}
	}
	
	public void ChangeTarget()
	{
		changedistance = true;
	}
	
	public IEnumerator ChangeToPlayer()
	{
		target = GameObject.FindWithTag("Enemy");
		targettrans = target.transform;
		distance = 5.8754f;
		changetoRival = true;
		changeposrot = true;
		yield return new WaitForSeconds(3);
		// After the three-second transition the camera becomes a child of the new target.
		myTransform.parent = target.gameObject.transform;
	}
	
	public void Stop()
	{
		stopfollowing = true;
	}
}
