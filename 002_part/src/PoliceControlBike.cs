/*
 * Drives a pursuit object after the scene's CarMotorBike, moving toward the point given by its
 * Target method with SmoothDamp at a fixed height. After five seconds of game time the aim point
 * moves nine units further in z and smoothing tightens from 0.3 to 0.1. The lights swap between
 * blue and red every second, and the wheels spin until the game ends. Being 11 or more units past
 * the target triggers the driver clip, which is locked against replay until it ends plus a short
 * random pause.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PoliceControlBike : MonoBehaviour
{
	public CarMotorBike target;
	public float smoothTime = 0.300000011920929f;
	private Vector3 velocity = Vector3.zero;
	private float fireRate = 1f;
	private float nextFire;
	public GameObject bluelight;
	public GameObject redlight;
	private string sirencolor = "Blue";
	public Transform[] mywheels;
	private bool gameended;
	public AudioClip driverstepout;
	private float dist;
	private Vector3 targetPosition;
	private bool callingdriver;
	private Transform myTransform;
	
	public virtual void Start()
	{
		target = (CarMotorBike) UnityEngine.Object.FindObjectOfType(typeof(CarMotorBike));
		myTransform = transform;
	}
	
	public virtual void Update()
	{
		targetPosition = target.Target();
		// Negative when this object is ahead of the bike in z; measured before the nine-unit
		// offset below.
		dist = targetPosition.z - myTransform.position.z;
		targetPosition.y = 1.466852f;
		if (!(Time.time <= 5))
		{
			targetPosition.z += 9;
			smoothTime = 0.1f;
		}
		transform.position = Vector3.SmoothDamp(myTransform.position, targetPosition, ref velocity, smoothTime);
		// For example, a target at z 100 and this object at z 112 gives dist -12, which starts the
		// clip.
		if (dist <= -11 && !callingdriver && !gameended)
		{
			StartCoroutine_Auto(PlayAudio());
			callingdriver = true;
		}
		if (!(Time.time <= nextFire))
		{
			nextFire = Time.time + fireRate;
			if (sirencolor == "Blue")
			{
				bluelight.SetActiveRecursively(true);
				redlight.SetActiveRecursively(false);
				sirencolor = "Red";
			}
			else
			{
				bluelight.SetActiveRecursively(false);
				redlight.SetActiveRecursively(true);
				sirencolor = "Blue";
			}
		}
		if (!gameended)
		{
			UnityEngine.Transform wheeltransform;
			int i = 0;
			Transform[] wheeltransformArray = mywheels;
			int wheeltransformArrayLength = wheeltransformArray.Length;
			while (i < wheeltransformArrayLength)
			{
				wheeltransform = wheeltransformArray[i];
				wheeltransform.Rotate(Vector3.right * Time.deltaTime * ((float) 100));
				i++;
			}
		}
	}
	
	public virtual IEnumerator GameEnded()
	{
		yield return new WaitForSeconds((float) 2);
		gameended = true;
	}
	
	public virtual IEnumerator PlayAudio()
	{
		GetComponent<AudioSource>().PlayOneShot(driverstepout);
		// The int overload of Random.Range returns 1 or 2, never 3.
		yield return new WaitForSeconds(driverstepout.length + UnityEngine.Random.Range(1, 3));
		callingdriver = false;
	}
	
	public virtual void Main()
	{
	}
}
