using UnityEngine;



public class ObstacleDamageWheel : MonoBehaviour {

	public float maxMoveDelta = 1.0f;
	public float maxCollisionStrength = 50.0f;
	public float YforceDamp = 0.1f;

	public float impactDirManipulator = 0;
	public float demolutionRange = 0.5f;
	public MeshFilter[] optionalMeshList;
	public AudioClip crashbig;
	public AudioClip crashsmall;
	MeshFilter[] meshfilters;
	float sqrDemRange;
	float nextFire = 0f;	
	bool GivenPoints;
	GameObject Car;
	float colStrength;
	Vector3 colRelVel;
	Vector3 colPointToMe;
	public TextMesh Points3D;
	int mycars;
	int myweight;
	public Renderer vehicle;
	public AudioClip fireburning;
	public AudioClip Explode;
	private string whichside1;
	bool smashed;
	int randx;
	float MySeed;
	bool GaveWay;
	
	float fireRate = 2.0f;
	int NotChoosenHitRate;
	Transform myTransform;
	int hitcount;
	bool changedposition;
	
	void Awake () {
		myTransform = transform;
	}


	// Use this for initialization
	void Start () {

		randx = Random.Range(0, 10);
		// The split is even: 0–4 gives x = -2.1 and 5–9 gives x = 2.1. whichside1 must agree with
		// the sign, because the hit velocity and yaw read it.
		if (randx<5)
		{
			myTransform.position = new Vector3(-2.1f,myTransform.position.y,myTransform.position.z);
			whichside1="Right";
		}
		else
		{
			myTransform.position = new Vector3(2.1f,myTransform.position.y,myTransform.position.z);
			whichside1="Left";
		}


		// Car is dereferenced every FixedUpdate, so a Player-tagged object is required at Start.
		Car = GameObject.FindWithTag("Player");
		// An empty list falls back to all child MeshFilters.
		if (optionalMeshList.Length > 0)
			meshfilters = optionalMeshList;
		else
			meshfilters = GetComponentsInChildren<MeshFilter>();
		sqrDemRange = demolutionRange * demolutionRange;
		 


	

myweight = 1000;

	}

	void FixedUpdate(){
		float disttocar= Car.transform.position.z-myTransform.position.z;

		// This triggers when the obstacle's z exceeds the car's by more than 30. The latch allows
		// one side re-roll per pass.
		if (disttocar<-30f && smashed==false && changedposition == false)
		{
			changedposition=true;
			randx = Random.Range(0, 10);
			if (randx<5)
			{
				myTransform.position = new Vector3(-2.1f,myTransform.position.y,myTransform.position.z);
				whichside1="Right";
			}
			else
			{
				myTransform.position = new Vector3(2.1f,myTransform.position.y,myTransform.position.z);
				whichside1="Left";
			}

		} 

		else if (changedposition && disttocar >1f) 
		{
			// The latch resets once the car is more than 1 past the obstacle, so the next pass can
			// re-roll.
			changedposition=false;
		}


		
	}


	public void OnCollisionEnter (Collision collision)
	{

		if (collision.gameObject.tag == "Player" && smashed == false)
		{

			// unfreze position
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			

			// Hit the Side Bar Sidewise
			if (whichside1=="Right")
			{
				GetComponent<Rigidbody>().velocity = new Vector3(-10f,5f,-10f);
				myTransform.Rotate(Vector3.up * 15f);

			}
			else
			{
				GetComponent<Rigidbody>().velocity = new Vector3(10f,5f,-10f);
				myTransform.Rotate(Vector3.up * -15f);
			}
			



				// The crash clip is throttled to once every 2 seconds.
				if (Time.time > nextFire)
				{
					 nextFire = Time.time + fireRate / 1;	
					GetComponent<AudioSource> ().Stop();
					GetComponent<AudioSource> ().volume = 1f ;
					GetComponent<AudioSource> ().PlayOneShot(crashbig);
				}
				else if (Time.time > nextFire)
				{
					 nextFire = Time.time + fireRate / 1;	
					GetComponent<AudioSource> ().Stop();
					GetComponent<AudioSource> ().volume = 1f ;
					GetComponent<AudioSource> ().PlayOneShot(crashsmall);
				}
			
	


			// "Trailer" deformation
			// far from perfect, but it sorta works.
			// setup a vector that represents what the collision felt like to our vehicle.
			colRelVel = collision.relativeVelocity;
			colRelVel.y = Mathf.Abs(colRelVel.y);
			// now add "fake" velocity based on my current driving direction
			colRelVel.y += Mathf.Abs(colRelVel.z); // this is me driving the car into a wall
			colRelVel.z = 0; // this is me driving down the track normally

			// With integer math, 2000/1000*10 = 20. For example, a relative velocity of (0, 3,
			// -10) gives y = 33, so even slight positive alignment saturates the clamped force.
			colRelVel.y += 2000/myweight*10;

			// our distance from the impact point adjusts how badly deformed we can get
			colPointToMe = myTransform.position - collision.contacts[0].point;



			// "Strength" is the magnitude of our impact * the alignment of the impact normal with the hit dir (dot product)
			colStrength = colRelVel.magnitude * Vector3. Dot(collision.contacts[0].normal, colPointToMe.normalized);
			 
			// Send out the hurt!
			OnMeshForce(collision.contacts[0].point, colStrength);




			// The smashed flag makes only the first hit count, and the object is removed after 5
			// seconds.
			if (smashed == false)
			{
				smashed = true;
				Object.Destroy(gameObject,5);
			}
			EndRace();


		}

	}

	public void EndRace()
	{
		GetComponent<AudioSource> ().clip = fireburning;
	}



	public void StopAll()
	{
		GetComponent<AudioSource> ().Stop ();
		enabled = false;
	}



	// deform those verts for a collision event
	public void OnMeshForce(Vector4 originPosAndForce)
	{
		// w carries the force and xyz the impact point.
		OnMeshForce(originPosAndForce, originPosAndForce.w);
	}

	public void OnMeshForce(Vector3 originPos, float force)
	{
		// A negative strength deforms nothing, and values of 1 or more give the full maxMoveDelta.
		force = Mathf.Clamp01(force);

		// for each mesh..
		for (int f = 0; f < meshfilters.Length; ++f)
		{
			// MeshFilter.mesh returns a per-object instance, so the shared asset is left intact.
			Vector3[] verts = meshfilters[f].mesh.vertices;

			// for each vert..
			for (int v = 0; v < verts.Length; ++v)
			{
				Vector3 pos = Vector3.Scale(verts[v], transform.localScale); // size compensation
				pos = meshfilters[f].transform.position + (meshfilters[f].transform.rotation * pos); // actual world position
				Vector3 distDir = pos - originPos; // impact direction
				Vector3 angleDir = transform.position - pos;

				// if close enough to the hit origin, do it
				if(distDir.sqrMagnitude < sqrDemRange)
				{
					// For example, with a range of 0.5, a vertex 0.25 away keeps 1 − 0.25 = 0.75
					// of the displacement.
					float distAlignment = Mathf.Clamp01(distDir.sqrMagnitude / sqrDemRange);
					float moveDelta = force * (1 - distAlignment) * maxMoveDelta;
					Vector3 newPos = (Vector3.Slerp(distDir, angleDir, impactDirManipulator).normalized) * moveDelta; // impactDirManipulator 0 = direct from origin..1 = from center
					verts[v] += Quaternion.identity * newPos;
				}
			}

			// update
			meshfilters[f].mesh.vertices = verts;
			// The bounds are recomputed so culling matches the deformed vertices.
			meshfilters[f].mesh.RecalculateBounds();
		}
	}


}
