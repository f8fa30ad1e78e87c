/*
 * Drives an oncoming bus in a two-lane scene and dents its mesh when the player's car hits it.
 * Start puts the bus in a random lane and picks a speed divisor from the scene name. FixedUpdate
 * then moves the bus at a speed taken from the car's velocity, despawns it when it gets too far
 * from the car, and steers it into its lane. A hit from the Player-tagged object knocks the bus
 * aside, plays a throttled crash sound, deforms the meshes through OnMeshForce and ends driving.
 * Smashed awards points once, and it and the other handlers report to the car through SendMessage.
 */
using UnityEngine;

public class BusDamage2: MonoBehaviour
{
	
	public float maxMoveDelta = 1f;
	public float maxCollisionStrength = 50f;
	public float YforceDamp = 0.1f;
	public float demolutionRange = 0.5f;
	public float impactDirManipulator;
	public MeshFilter[] optionalMeshList;
	private MeshFilter[] meshfilters;
	/// <summary>
	/// Squared once in Start so OnMeshForce can compare squared distances without square roots.
	/// </summary>
	private float sqrDemRange;
	
	/// <summary>
	/// fireRate and nextFire let a crash sound start at most once every 2 seconds.
	/// </summary>
	private float fireRate = 2.0f;
	
	private float nextFire = 0f;
	
	/// <summary>
	/// Set only by Smashed; while false, FixedUpdate keeps pulling the bus toward its lane.
	/// </summary>
	private bool GivenPoints = false;
	
	public AudioClip crashbig;
	public AudioClip crashsmall;
	
	private GameObject Car ;
	
	private float colStrength;
	private Vector3 colRelVel;
	private Vector3 colPointToMe;
	
	public TextMesh Points3D;
	
	private int points = 0;
	
	private int mycars = 0;
	
	private int myweight = 0;
	public Renderer vehicle;
	
	public AudioClip fireburning;
	public AudioClip Explode;
	
	private string whichside1  = "";
	
	private bool smashed = false;
	
	private int randx = 0;
	
	private bool RaceEnded = false;
	
	private float MySeed;
	
	private int speedrate;
	
	private bool GaveWay = false;
	
	private Transform myTransform;
	
	public Texture2D mycolors;
	
	public void Awake()
	{
		myTransform = this.transform;
	
	}
	public void Start ()
	{
		// The integer Range excludes its max, giving 0..9, so each lane has a five-in-ten chance.
		randx = Random.Range(0, 10);
		
		if (randx<5)
		{

			myTransform.position = new Vector3 (-2.1f, myTransform.position.y, myTransform.position.z);
			whichside1 = "Right";
		}
		
		else
		{
			
			myTransform.position = new Vector3 (2.1f, myTransform.position.y, myTransform.position.z);
			whichside1 = "Left";
		}
		
		Car = GameObject.FindWithTag ("Player");
		
		
		if (optionalMeshList.Length > 0)
		{
			meshfilters = optionalMeshList;
		}
		else
		{
			meshfilters = GetComponentsInChildren<MeshFilter>();
		}

		sqrDemRange = demolutionRange * demolutionRange;
		
		myweight = 1000;
		
		speedrate = 5;
		
		// Car speed is divided by speedrate, so a smaller value gives a faster bus; scenes not
		// listed keep 5.
		if (Application.loadedLevelName == "Scene01" || Application.loadedLevelName == "Scene02" || Application.loadedLevelName == "Scene03")
	{
		speedrate = 5;
		
	}
		
		else if (Application.loadedLevelName == "Scene03" || Application.loadedLevelName == "Scene04" || Application.loadedLevelName == "Scene05")
		{
		speedrate = 4;
		
	}
		
		else if (Application.loadedLevelName == "Scene06" || Application.loadedLevelName == "Scene07" || Application.loadedLevelName == "Scene08")
		{
		speedrate = 3;
		
	}
		
		else if (Application.loadedLevelName == "Scene09" || Application.loadedLevelName == "Scene10" || Application.loadedLevelName == "Scene11")
		{
		speedrate = 2;
		
	}
	}
	
	
	public void FixedUpdate ()
	{
		
		// Example: car velocity z of 20 with speedrate 4 gives -5, moving the bus opposite to the
		// car.
		MySeed = - Car.GetComponent<Rigidbody>().velocity.z / speedrate;
		float dist1 = Car.transform.position.z - myTransform.position.z;
		
		// Fires when the bus's z exceeds the car's by more than 10; smashed buses are skipped
		// because they have their own timed Destroy.
		if (dist1 < -10 && smashed == false)
		{
			
			Car.SendMessage ("MakeNewBus", SendMessageOptions.DontRequireReceiver);
			
			Destroy(gameObject);
	}
		
		
		if (RaceEnded == false)
		{
			
			
			myTransform.Translate(Vector3.forward*Time.deltaTime*MySeed); 
			// Resetting rotation and pinning y each step keep the bus upright on the road until
			// RaceEnded.
			myTransform.rotation = Quaternion.identity; 
			myTransform.position = new Vector3 (myTransform.position.x, .03298569f, myTransform.position.z);
			
			
		}
		
		
		
		
		if (GivenPoints == false)
		{
			
			if (whichside1 == "Left")
			{
			// Lerp by 0.2 each step closes a fifth of the gap: from -2.1 the first step reaches
			// -1.26.
			myTransform.position = new Vector3 (Mathf.Lerp (myTransform.position.x, 2.1f, 0.2f), myTransform.position.y, myTransform.position.z);
				
				
				
			}
			else
			{
				
			myTransform.position = new Vector3 (Mathf.Lerp (myTransform.position.x, -2.1f, 0.2f), myTransform.position.y, myTransform.position.z);
				
				
				
				
				
			}
		
	}
}
	
	public void GiveWay ()
	{
		
		// GaveWay allows only one lane swap per bus.
		if (GaveWay == false)
		{
		GaveWay = true;
		
		
		if (whichside1 == "Right")
		{
			
			
			whichside1 = "Left";
			
			
		}
		
		else
		{
			
			whichside1 = "Right";
		}
		}
	}
	
	
	
	
	public void Smashed ()
	{
		
		if (GivenPoints == false)
		{
		
		gameObject.tag = "Smashed";
		
			
		vehicle.material.mainTexture = mycolors;
		
		// Points are the car's rounded forward speed; for example, a velocity z of -23.6 scores
		// 24.
		points = Mathf.Abs(Mathf.RoundToInt(Car.GetComponent<Rigidbody>().velocity.z));
		
		GivenPoints = true;
		
		Car.SendMessage ("CarDamaged", SendMessageOptions.DontRequireReceiver);	
		Car.SendMessage ("HitCar", points, SendMessageOptions.DontRequireReceiver);	
		Car.SendMessage ("NextCar", SendMessageOptions.DontRequireReceiver);	
		
		}

	}
	
	public void OnCollisionEnter (Collision collision)
	{
		
		
		if (collision.gameObject.tag == "Player")
		{
			
			// Clearing constraints lets the knockback velocity tumble the bus.
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			
			
			if (whichside1 == "Right")
			{
			GetComponent<Rigidbody>().velocity = new Vector3(-10, 2, -10);
				myTransform.Rotate(Vector3.up*15);
				
				
				
			}
			
			else
			{
				
				GetComponent<Rigidbody>().velocity = new Vector3(10, 2, -10);
				myTransform.Rotate(Vector3.up*-15);
			
				
				
			}
			
			if (Time.time > nextFire) {
				nextFire = Time.time + fireRate;
			GetComponent<AudioSource>().Stop();
				
			GetComponent<AudioSource>().volume = 1;
			GetComponent<AudioSource>().PlayOneShot(crashbig);	

		}
			
			
		
		else if (Time.time > nextFire) {
				nextFire = Time.time + fireRate;
			GetComponent<AudioSource>().Stop();
				GetComponent<AudioSource>().volume = 1;
			GetComponent<AudioSource>().PlayOneShot(crashsmall);	

		}
		
		

			colRelVel = collision.relativeVelocity;
			
			
			
			// Forward impact is folded into upward force. With 2000 / 1000 * 10 = 20 added,
			// relative velocity (1, -3, 8) becomes (1, 31, 0).
			colRelVel.y = Mathf.Abs(colRelVel.y);
			colRelVel.y += Mathf.Abs(colRelVel.z);
			colRelVel.z = 0;
			colRelVel.y += ((2000 / myweight) * 10);
			colPointToMe = myTransform.position - collision.contacts[0].point;
			
			// The dot product scales strength by how closely the contact normal points toward the
			// bus centre; a negative result clamps to zero dent.
			colStrength = colRelVel.magnitude * Vector3.Dot(collision.contacts[0].normal,colPointToMe.normalized);
			
			OnMeshForce (collision.contacts[0].point, colStrength);
			
			// Only the first hit schedules destruction 5 seconds later.
			if (smashed == false)
			{
				smashed = true;
			Destroy (gameObject, 5f);
			
		}
			
			EndRace();
		
		}
		
	}
	
	
	public void EndRace ()
	{
		// Assigns the burning clip without starting playback here.
		GetComponent<AudioSource>().clip = fireburning;
		
		
		RaceEnded = true;
	}
	
	public void StopAll ()
	{
		GetComponent<AudioSource>().Stop();
		// Disabling the component stops FixedUpdate from running.
		enabled =false;
		RaceEnded = true;
	}
	
	/// <summary>
	/// Packs position in xyz and force in w so a single argument can carry both.
	/// </summary>
	public void OnMeshForce (Vector4 originPosAndForce)
	{
		
		OnMeshForce ((Vector3)originPosAndForce, originPosAndForce.w);
	}
	
	public void OnMeshForce (Vector3 originPos, float force)
	{
		
		// Any collision strength of 1 or more produces the full dent.
		force = Mathf.Clamp01(force);
		
		for (int i = 0 ; i < meshfilters.Length ; i++) {
			Vector3[] meshVerts = meshfilters[i].mesh.vertices;
			
			for (int j = 0 ; j < meshVerts.Length ; j++) {
				// Vertices are scaled by the root's localScale, then rotated and offset by the
				// mesh's transform into world space.
				Vector3 scaledVert = Vector3.Scale (meshVerts[j], transform.localScale);
				Vector3 worldSpacedVert = meshfilters[i].transform.position + (meshfilters[i].transform.rotation * scaledVert);
				Vector3 forceVec = worldSpacedVert - originPos;
				Vector3 meshCenterVec = transform.position - worldSpacedVert;
				if (forceVec.sqrMagnitude < sqrDemRange) {
					// Falloff is linear in squared distance: at half the range it is 0.25, so the
					// move is force * 0.75 * maxMoveDelta.
					float fallof = Mathf.Clamp01 (forceVec.sqrMagnitude / sqrDemRange);
					float mag = force * (1 - fallof) * maxMoveDelta;
					
					// impactDirManipulator blends between pushing away from the impact (0) and
					// toward the bus centre (1).
					Vector3 forceDir = Vector3.Slerp (forceVec, meshCenterVec, impactDirManipulator).normalized * mag;
					meshVerts[j] += Quaternion.identity  * forceDir;
				}
				
			}
			// Writing the array back applies the dent; RecalculateBounds keeps the bounds matching
			// the moved vertices.
			meshfilters[i].mesh.vertices = meshVerts;
			meshfilters[i].mesh.RecalculateBounds();
		}
	}
}
