/*
 * Flies a pursuit object after the scene's CarHeli, smoothing toward the position returned by its
 * Target method and flashing blue and red lights once per second. After five seconds it aims nine
 * units further in z with quicker smoothing. Being at least 11 units ahead in z plays the driver
 * clip, locked until the clip and a short pause end. Once GameEnded finishes its two-second wait,
 * the height lock lifts and the clip stops triggering.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PoliceControlHeli : MonoBehaviour
{
	public CarHeli target;
	public float smoothTime = 0.300000011920929f;
	private Vector3 velocity = Vector3.zero;
	private float fireRate = 1f;
	private float nextFire;
	public GameObject bluelight;
	public GameObject redlight;
	private string sirencolor = "Blue";
	private bool gameended;
	public AudioClip driverstepout;
	private float dist;
	private Vector3 targetPosition;
	private bool callingdriver;
	private Transform myTransform;
	
	public virtual void Start()
	{
		target = (CarHeli) UnityEngine.Object.FindObjectOfType(typeof(CarHeli));
		myTransform = transform;
	}
	
	public virtual void Update()
	{
		targetPosition = target.Target();
		// Until the game ends, a fixed height of 8 is set before smoothing.
		if (!gameended)
		{
			targetPosition.y = 8;
		}
		// Computed after the height change but before the z offset, so it compares the raw z
		// positions.
		dist = targetPosition.z - myTransform.position.z;
		if (!(Time.time <= 5))
		{
			targetPosition.z += 9;
			smoothTime = 0.1f;
		}
		transform.position = Vector3.SmoothDamp(myTransform.position, targetPosition, ref velocity, smoothTime);
		// callingdriver is cleared only by PlayAudio, so one clip plays at a time.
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
	}
	
	public virtual IEnumerator GameEnded()
	{
		yield return new WaitForSeconds((float) 2);
		gameended = true;
	}
	
	public virtual IEnumerator PlayAudio()
	{
		GetComponent<AudioSource>().PlayOneShot(driverstepout);
		// Int arguments make the added wait one or two seconds.
		yield return new WaitForSeconds(driverstepout.length + UnityEngine.Random.Range(1, 3));
		callingdriver = false;
	}
	
	public virtual void Main()
	{
	}
}
