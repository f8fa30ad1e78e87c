using UnityEngine;
using System.Collections.Generic;

// This Class generates the truck damage based on the collision.
public class TruckDamage3 : MonoBehaviour {
	
	// Tweaks for per ship effect:
	public float maxMoveDelta = 1.0f;                   // max length of the move vector by single script call
	public float maxCollisionStrength = 50.0f;
	public float impactDirManipulator = 0.0f;      // should be > 0, smaller value makes exploding from room. Bigger
	public float YforceDamp = 0.1f;
	public float demolutionRange = 0.5f;                // world demolution explosion range
	public MeshFilter[] optionalMeshList;               // List of meshes to be affected (optional)
		
	private MeshFilter[] meshfilters;                   // optimized list of filters
	private float sqrDemRange;                          // optimized squared range
	private float fireRate = 2.0f;			
	private float nextFire;
	private bool GivenPoints;
	private GameObject Car;
		
	private float colStrength;
	private Vector3 colRelVel;
	private Vector3 colPointToMe;
	
	public TextMesh Points3D;
	private int mycars;
	private int myweight;
	
	public Renderer vehicle;
		
    public AudioClip fireburning;
	public AudioClip Explode;
	public AudioClip crashbig;
	public AudioClip crashsmall;
	private string whichside1;
	private bool smashed;
	private int randx;
	private bool RaceEnded;
	private float MySeed;
	private float speedrate;
	private bool GaveWay;
	
	public Texture2D mycolors;

	private int NotChoosenHitRate;
	private Transform myTransform;
	
	// Track the number of times it is hit
	private int hitcount;

	public void Awake () {
		myTransform = transform;
	}
		
	public void Start (){
		// Random.Range with ints excludes the max, so 0..9 gives each lane an even chance. x -3.5
		// is the lane named "Right".
		randx = Random.Range (0,10);
		if (randx < 5){
			myTransform.position = new Vector3 (-3.5f, myTransform.position.y, myTransform.position.z);
			whichside1 = "Right";
		}else{
			myTransform.position = new Vector3 (3.5f, myTransform.position.y, myTransform.position.z);
			whichside1 = "Left";
		}	
		
		Car = GameObject.FindWithTag ("Player");
		
		// create the list based on setup
		if( optionalMeshList.Length > 0)
			meshfilters = optionalMeshList;
		else
			meshfilters = GetComponentsInChildren<MeshFilter>();
		
		// remember the range
		sqrDemRange = demolutionRange * demolutionRange;
		myweight = 1000;
		
		speedrate  =5.0f;
		// Any other level keeps speedrate 5 and NotChoosenHitRate 0, so bullets and rockets never
		// add hits there and only the car can smash.
		if(Application.loadedLevelName == "Scene13"||Application.loadedLevelName == "Scene14"|| Application.loadedLevelName == "Scene15"){
			speedrate =2.0f;
			NotChoosenHitRate =1;
		}
		else if (Application.loadedLevelName == "Scene16"||Application.loadedLevelName == "Scene17"|| Application.loadedLevelName == "Scene18"){
			speedrate =1.5f;
			NotChoosenHitRate =2;
		}
		else if (Application.loadedLevelName == "Scene19"||Application.loadedLevelName == "Scene20"|| Application.loadedLevelName == "Scene21"){
			speedrate =1.0f;
			NotChoosenHitRate =3;
		}

	}
		
	public void FixedUpdate () {
		
		
		// Example: car z-velocity -20 and speedrate 2 give 10 units per second forward.
		MySeed = -Car.GetComponent<Rigidbody>().velocity.z/speedrate;
		
		float z_distance = Car.transform.position.z - myTransform.position.z;
		
		// The truck is more than 10 units ahead of the car. A replacement is requested before
		// removal. Smashed trucks are skipped because their own delayed Destroy handles them.
		if (z_distance < -10.0f && smashed==false){
			Car.SendMessage ("MakeNewTruck",SendMessageOptions.DontRequireReceiver);
			Destroy(this.gameObject);
		}
				
		if (!RaceEnded){
		myTransform.Translate(Vector3.forward * Time.deltaTime * MySeed);
		// Rotation and height are reset every step while racing, so physics can't tip or lift the
		// truck.
		myTransform.rotation = Quaternion.identity;
		myTransform.position = new Vector3(myTransform.position.x,-0.8002403f,myTransform.position.z);
		}
		// Each step moves 20% of the remaining gap, e.g. 0 to 0.7 toward 3.5. Lane holding stops
		// once Smashed has run.
		if (GivenPoints==false){
			if (whichside1 == "Left"){	
			myTransform.position = new Vector3(Mathf.Lerp(myTransform.position.x,3.5f,0.2f),myTransform.position.y,myTransform.position.z);
			}else{
			myTransform.position = new Vector3(Mathf.Lerp(myTransform.position.x,-3.5f,0.2f),myTransform.position.y,myTransform.position.z);
			}
		}
	}
	
	public void GiveWay (){
		// Swaps lane at most once per truck.
		if (GaveWay == false){
			GaveWay = true;
			if (whichside1 == "Right"){whichside1 = "Left";}else{whichside1 = "Right";}}
	}
	
	public void Smashed(){
		if (GivenPoints == false){
			gameObject.tag = "Smashed";
			vehicle.material.mainTexture = mycolors;
			GivenPoints = true;}
	}
	
	//the truck collides with the bullet
	public void OnCollisionEnter(Collision collision){
		//This OnCollisionEnter() method provides access to a Collision class instance which contains information about the collision.
		
		//Explode!
		if (collision.gameObject.tag == "Bullet" || collision.gameObject.tag == "Player" || collision.gameObject.tag == "Rocket") {
			
			// Big number of hit count for Player and Rocket
			if (collision.gameObject.tag == "Rocket"){
				hitcount += NotChoosenHitRate;
			} else if(collision.gameObject.tag == "Player"){
				// Car contact jumps straight to the threshold.
				hitcount = 8;
			} else {
				hitcount += NotChoosenHitRate;
			}
				
			// With rate 3 a truck falls on the third hit (3, 6, 9). With rate 1 it takes eight.
			if (hitcount >= 8 && smashed==false){
			
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			
			if (whichside1=="Right"){
				GetComponent<Rigidbody>().velocity = new Vector3(-10f,5f,-10f);
				myTransform.Rotate(Vector3.up*15);
			}else{
				GetComponent<Rigidbody>().velocity = new Vector3(10f,5f,-10f);
				myTransform.Rotate(Vector3.up*-15);
			}
			
			//And play the sounds!
			if(Time.time > nextFire){
				nextFire = Time.time + fireRate;
				GetComponent<AudioSource>().Stop();
				GetComponent<AudioSource>().volume = 1.0f;
				GetComponent<AudioSource>().PlayOneShot(crashbig);
				}
			else if(Time.time > nextFire){
				nextFire = Time.time + fireRate;
				GetComponent<AudioSource>().Stop();
				GetComponent<AudioSource>().volume = 1.0f;
				GetComponent<AudioSource>().PlayOneShot(crashsmall);
				
				}
			
			//trying to figure out the force vector
			colRelVel = collision.relativeVelocity;
			colRelVel.y = Mathf.Abs(colRelVel.y); //Y always positive... we're on the ground, never 'below'
			colRelVel.y += Mathf.Abs(colRelVel.z); //take into account forward velocity
			colRelVel.z = 0f; // we're NormalSpeed and who cares back there? no dents!
			// Integer division: 2000/1000 = 2, times 10 adds 20 upward.
			colRelVel.y += 2000/myweight*10;
			
			colPointToMe = myTransform.position - collision.contacts[0].point;
			// The dot product goes negative when the contact normal points away from the centre.
			// The clamp in OnMeshForce then gives no dent.
			colStrength = 
							colRelVel.magnitude
							* Vector3.Dot(collision.contacts[0].normal, colPointToMe.normalized);
			
			OnMeshForce(collision.contacts[0].point
							, colStrength);
							
			if (smashed==false){
				smashed = true;
				// Only bullet and rocket hits call Smashed. A car ram keeps the tag, texture and
				// lane steering.
				if(collision.gameObject.tag == "Bullet" )
				{ 	Destroy(collision.gameObject);
					Smashed();
					Car.SendMessage ("Detonate",SendMessageOptions.DontRequireReceiver);
					}
				else if(collision.gameObject.tag == "Rocket")
				{
					Smashed();
					Car.SendMessage ("Detonate",SendMessageOptions.DontRequireReceiver);
				}
				// Remove as well
				Destroy(transform.gameObject,5);
			}				
			// Stops the forward drive in FixedUpdate. The new clip isn't played here.
			EndRace ();
			
			}
			}				
	}
	
	// Once SMashed, the truck will stop!
	public void EndRace (){
		GetComponent<AudioSource>().clip = fireburning;
		RaceEnded = true;
	}
	
	// Override Truck behaviour, stop all movement!
	public void StopAll(){
		GetComponent<AudioSource>().Stop();
		this.enabled = false;
		RaceEnded = true;
	}
	
	public void OnMeshForce (Vector4 originPosAndForce) {
		// xyz is the hit point, w the force.
		OnMeshForce ((Vector3)originPosAndForce, originPosAndForce.w);
	}

	public void OnMeshForce (Vector3 originPos, float force) {
		
		// Strength above 1 dents the same as 1. maxMoveDelta caps the travel.
		force = Mathf.Clamp01(force);
		
		for(int i=0; i < meshfilters.Length; i++)
		{
			// The mesh property gives this object its own mesh copy, so dents don't spread to
			// other trucks.
			Vector3[] verts = meshfilters[i].mesh.vertices;
				for(int vertNr=0; vertNr < verts.Length; vertNr++)
					{
						// skip all stuff out of range
						Vector3 vertPos = Vector3.Scale(verts[vertNr], transform.localScale);
						vertPos = meshfilters[i].transform.position + meshfilters[i].transform.rotation * vertPos;
						
						Vector3 vectToHit = vertPos - originPos;
						Vector3 heightDistForNormal = transform.position - vertPos;
						
						
						if(vectToHit.sqrMagnitude < sqrDemRange)
						{
							// Falloff uses squared distance. Range 0.5 and a vertex 0.25 away give
							// factor 0.25, moving it 75% of full force.
							float vertDistFactor = Mathf.Clamp01( vectToHit.sqrMagnitude / sqrDemRange );
							
							// calculate direction of demolution for wall (try to split shape away from something, shrt of explosion effect)
							float displaceForce = force * (1.0f-vertDistFactor) * maxMoveDelta;
							// 0 pushes straight away from the hit, 1 toward the truck centre.
							// Slerp clamps t to 0..1.
							Vector3 displaceVect = Vector3.Slerp(vectToHit, heightDistForNormal, impactDirManipulator).normalized * displaceForce;
							verts[vertNr] += Quaternion.identity * displaceVect;
						}
					}
								
				// write back new vertices
				meshfilters[i].mesh.vertices = verts;
				// Bounds follow the dented shape. Normals stay as they were.
				meshfilters[i].mesh.RecalculateBounds();
		}
	}
}
