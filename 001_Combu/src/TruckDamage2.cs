using UnityEngine;

public class TruckDamage2 : MonoBehaviour {
	//Float to desribe imapct plane,when walls are brocken animation will be played
	public float impactDirManipulator;
	//Array of mesh filter objects, that will be used for material checking
	public MeshFilter[] optionalMeshList;
	//Max amount of move on the vector
	public float maxMoveDelta 						= 1;
	
	//Limit the movement of mesh by setting max collision strength
	public float maxCollisionStrength 				= 50;
	
	//slow the object FROM BEING Y MESH
	public float YforceDamp 						= 0.1f;
	
	//The range, in units, that meshes can deform
	public float demolutionRange 					= 0.5f;
	
	//delays between objects checking 2hit box
	
	private float fireRate = 2.0f;
	
	
	//List of all the child mesh fitters
	private MeshFilter[] meshfilters;
	//Squared distance from the range objects
	private float sqrDemRange;
	//the check for next object collision
	private float nextFire = 0.0f;
	//Set to true if truck is destroyed and given points.
	bool GivenPoints;
	//Instantly set the player to the car
	GameObject Car;
	float colStrength;
	Vector3 colRelVel;
	Vector3 colPointToMe;
    public TextMesh Points3D;
    int points;
	int mycars;
	int myweight;
	private Transform myTransform;
	public Renderer vehicle;
	public AudioClip fireburning;
	public AudioClip Explode;
	public AudioClip crashbig;
	public AudioClip crashsmall;
	string whichside1;
	bool smashed;
	int randx;
	bool RaceEnded;
	float MySeed;
	int speedrate;
	bool GaveWay;
	public Texture2D mycolors;
	
		
	public void Awake(){
			myTransform = transform;
	}
	// Use this for initialization
	public void Start (){
		// Lanes are picked 3:3:4. Values 0–2 give x = -7 and "Right", 3–5 give x = 7 and "Left",
		// and 6–9 give x = 0 and "Middle".
		randx = Random.Range (0, 10);
		
		if(randx < 3){
			myTransform.position = new Vector3(-7, myTransform.position.y,myTransform.position.z);
			whichside1 = "Right";
		}
		else if(randx < 6){
			myTransform.position = new Vector3(7, myTransform.position.y,myTransform.position.z);
			whichside1 = "Left";
		}
		else{
			myTransform.position = new Vector3(0, myTransform.position.y,myTransform.position.z);
			whichside1 = "Middle";
		}
		Car = GameObject.FindWithTag("Player");
		//Setting the user defined mesh filter, if not get all chilridens mesh filters.
		if (optionalMeshList.Length > 0)
		{
			// A non-empty inspector list replaces the child search, limiting which meshes deform.
			meshfilters = optionalMeshList;
		}
		else
		{
			meshfilters = GetComponentsInChildren<MeshFilter>();
			
		}
		
		//Store the squared demonlution range, to avoid doing squaring operations at runtime when checksing distance
		sqrDemRange = demolutionRange * demolutionRange;
		myweight = 1000;
		speedrate = 5;
			// Scene lists are tested in order, so a name in several lists takes the first one.
			// Scenes matching none keep speedrate 5.
			if(Application.loadedLevelName == "Scene01" || Application.loadedLevelName == "Scene02" || Application.loadedLevelName == "Scene03" || Application.loadedLevelName == "Scene01Hi" || Application.loadedLevelName == "Scene02Hi" || Application.loadedLevelName == "Scene03Hi" || Application.loadedLevelName == "Scene01Low" || Application.loadedLevelName == "Scene02Low" || Application.loadedLevelName == "Scene03Low")
			{
				speedrate = 5;
			}
			else if(Application.loadedLevelName == "Scene03" || Application.loadedLevelName == "Scene04" || Application.loadedLevelName == "Scene05" || Application.loadedLevelName == "Scene03Hi" || Application.loadedLevelName == "Scene04Hi" || Application.loadedLevelName == "Scene05Hi" || Application.loadedLevelName == "Scene03Low" || Application.loadedLevelName == "Scene04Low" || Application.loadedLevelName == "Scene05Low")
			{
				speedrate = 4;
			}
			else if(Application.loadedLevelName == "Scene06" || Application.loadedLevelName == "Scene07" || Application.loadedLevelName == "Scene08" || Application.loadedLevelName == "Scene06Hi" || Application.loadedLevelName == "Scene07Hi" || Application.loadedLevelName == "Scene08Hi" || Application.loadedLevelName == "Scene06Low" || Application.loadedLevelName == "Scene07Low" || Application.loadedLevelName == "Scene08Low")
			{
				speedrate = 3;
			}
			else if(Application.loadedLevelName == "Scene09" || Application.loadedLevelName == "Scene10" || Application.loadedLevelName == "Scene11" || Application.loadedLevelName == "Scene09Hi" || Application.loadedLevelName == "Scene10Hi" || Application.loadedLevelName == "Scene11Hi" || Application.loadedLevelName == "Scene12Hi" || Application.loadedLevelName == "Scene09Low" || Application.loadedLevelName == "Scene10Low" || Application.loadedLevelName == "Scene11Low" || Application.loadedLevelName == "Scene12Low")
			{
				speedrate = 2;
			}
	}
	
	public void FixedUpdate () {			
			// Speed follows the player's z velocity, divided by speedrate. A player at vz = 40
			// with speedrate 4 drives this truck at -10 units per second along its forward.
			MySeed = -Car.GetComponent<Rigidbody>().velocity.z / speedrate;
			float distToPlayer = Car.transform.position.z - myTransform.position.z;
		    // Once more than 10 units behind the player, an unsmashed truck asks for a replacement
		    // and removes itself. Destroy is deferred, so the rest of this step still runs.
		    if(distToPlayer < -10 && !smashed) {
				Car.SendMessage("MakeNewTruck", SendMessageOptions.DontRequireReceiver);
				Destroy(this.gameObject);
			}
			if(!RaceEnded){
				// Until the race ends, the truck is held upright at a fixed height, overriding
				// physics. After a crash it is released to tumble.
				myTransform.Translate(Vector3.forward * Time.deltaTime * MySeed);
				 myTransform.rotation = Quaternion.identity ;
				myTransform.position = new Vector3(myTransform.position.x, 0.03054357f, myTransform.position.z);
			}
			// Moves 20% of the remaining gap toward the lane x each physics step. From 0 toward 7
			// that gives 1.4, then 2.52, and so on.
			if(!GivenPoints){
			if(whichside1 == "Left"){
				myTransform.position = new Vector3(Mathf.Lerp(myTransform.position.x, 7,0.2f), myTransform.position.y, myTransform.position.z);
			}
			else if(whichside1 == "Right"){
				myTransform.position = new Vector3(Mathf.Lerp(myTransform.position.x, -7,0.2f), myTransform.position.y, myTransform.position.z);
			}
			else{
				
					myTransform.position = new Vector3(Mathf.Lerp(myTransform.position.x, 0,0.2f), myTransform.position.y, myTransform.position.z);
				
					
			}
			}
		
	}
	
	public void GiveWay(){
		// Takes effect once per truck. Right and Left move to Middle, and Middle moves to Right.
		if(!GaveWay){
			GaveWay = true;
					if(whichside1 == "Right"){
						whichside1 = "Middle";
					}
					else if(whichside1 == "Middle"){
						whichside1 = "Right";
					}
					else if(whichside1 == "Left"){
						whichside1 = "Middle";
					}
		}
	}
	public void Smashed(){
		// Guarded so points are given only once. Points are the rounded speed, so vz = -37.6 gives
		// 38.
		if(!GivenPoints){
			// The retag lets other code tell wrecked trucks from live ones.
			tag = "Smashed";
			vehicle.material.mainTexture = mycolors;
            points = Mathf.Abs(Mathf.RoundToInt(Car.GetComponent<Rigidbody>().velocity.z));
           
			GivenPoints = true;
			Car.SendMessage("CarDamaged", SendMessageOptions.DontRequireReceiver);
            Car.SendMessage("HitCar", points, SendMessageOptions.DontRequireReceiver);
			Car.SendMessage("NextCar", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void OnCollisionEnter (Collision collision) {
		
		
		
		{
			
			if(collision.gameObject.tag == "Player"){
				// Frees the axes so the knock-back velocity and spin can act. Trucks in Right or
				// Middle are thrown toward -x, and Left trucks toward +x.
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
				
				if(whichside1 == "Right" || whichside1 == "Middle"){
					GetComponent<Rigidbody>().velocity = new Vector3(-10, 2, -10);
					myTransform.Rotate(Vector3.up * 15.0f);
				}
				else{
					GetComponent<Rigidbody>().velocity = new Vector3(10, 2, -10);
					myTransform.Rotate(Vector3.up * -15.0f);
				}
				// Crash sound plays at most once per fireRate (2 s), so repeated contacts do not
				// stack it.
				if (Time.time > nextFire)
	           {  
					 
		            nextFire = Time.time + fireRate;
	                GetComponent<AudioSource>().Stop();
	                GetComponent<AudioSource>().volume = 1.0f;
	                GetComponent<AudioSource>().PlayOneShot(crashbig);
		      	 }
		
		
      			else if (Time.time > nextFire)
	           {
		            nextFire = Time.time + fireRate;
	                GetComponent<AudioSource>().Stop();
	                GetComponent<AudioSource>().volume = 1.0f;
	                GetComponent<AudioSource>().PlayOneShot(crashsmall);
		      	 }
				//detect which collision happened	
				colRelVel = collision.relativeVelocity;
				//Adding a fixed force to ensure deforamtions and make it seen more powerful
				
				colRelVel.y = Mathf.Abs(colRelVel.y);
				colRelVel.y += Mathf.Abs(colRelVel.z);
				//Prevent Mesh from folding itself more than the collision strength, return back
				//tp far plane
				colRelVel.z = 0;
				colRelVel.y += 2000 / myweight * 10;
				colPointToMe = myTransform.position - collision.contacts[0].point;
		// Calculate the final strength
				colStrength = colRelVel.magnitude * Vector3.Dot(collision.contacts[0].normal, colPointToMe.normalized);
				
				OnMeshForce(collision.contacts[0].point, colStrength);
				if(!smashed){
				smashed = true;
				// Only the first hit schedules removal after 5 s.
				Destroy (this.gameObject, 5.0f);
				}
				// Stops lane steering and translation so physics keeps control.
				EndRace();
			}
		}
	}
	public void EndRace(){
		GetComponent<AudioSource>().clip = fireburning;
			RaceEnded = true;
	}
	public void StopAll(){
		GetComponent<AudioSource>().Stop();
		// Disabling stops FixedUpdate, so the truck no longer follows the player.
		enabled = false;
		RaceEnded = true;
	}
	// Updates a meshes vertices, not the renderers, just the mesh dooes not return anything, output is visible
	// Gets the sets the meshes and sets their vertices
	//Takes origin vector and firce. force limits how much this mesh can be deformed less max collision strength
	//This will be a local postions, push mesh backwards.
	public void OnMeshForce(Vector4 originPosAndForce)
	{
		// The w component carries the force.
		OnMeshForce(originPosAndForce, originPosAndForce.w);
	}
	
	public void OnMeshForce(Vector3 originPos, float force)
	{
		// Force is limited to 0..1, so maxMoveDelta is the largest dent per hit.
		force = Mathf.Clamp01(force);
		
		for(int m = 0; m < meshfilters.Length; m++)
		{
			// Reading .mesh gives this object its own mesh instance, so the shared asset is not
			// dented.
			Vector3[] vertices = meshfilters[m].mesh.vertices;
			
			for(int v = 0; v < vertices.Length; v++)
			{
				//Grab the veritces and multiply by the objects world poistion
				// find the vector from the origin to the object
				
				Vector3 vert = Vector3.Scale(vertices[v], transform.localScale);
				Vector3 globalVertPos = (meshfilters[m].transform.position) + (meshfilters[m].transform.rotation * vert);
				Vector3 posToNode = globalVertPos - originPos;
				
				// We also need a direction that is orthoganal to the orign
				Vector3 dirNormal = transform.position - globalVertPos;
				
				// If within squared range, apply a damage offset
				if(posToNode.sqrMagnitude < sqrDemRange) {
					//Find how close to the range it is , 1 is maximum -1
					float distToNode = Mathf.Clamp01(posToNode.sqrMagnitude / sqrDemRange);
					
					// Find the displacement by going in the dirNormal direction proprtinal to the distance to node, 
					float displacement = (force * (1.0f - distToNode) * maxMoveDelta);
					
					//what is going to happen to the vertice if succesfull check.
					// This bascially explains hwo mesh will act when gets hit
					Vector3 moveVec = Vector3.Slerp(posToNode, dirNormal, impactDirManipulator).normalized * displacement;
					
					vertices[v] += Quaternion.identity * moveVec;
				}
				
			}
			
			//Assign back
			meshfilters[m].mesh.vertices = vertices;
			// Bounds must follow the dented vertices, or culling would use the old shape.
			meshfilters[m].mesh.RecalculateBounds();
		}
	}
}
