/*
 * Drives one lane-based traffic car. Awake and OnEnable put it in a random lane, and Start picks
 * its look, its speed from the saved mission number and the meshes it can deform. FixedUpdate
 * changes speed and steers, either toward a lane target or, with IsPolice set, toward the player's
 * x. Update moves it forward, casts side rays to score near passes and change lanes, and recycles
 * it once the player is 30 units ahead. A player hit while GotChoosen is set (or a BrakeApart
 * call) wrecks it: the wheels fly off, coins are sent to the game controller and the mesh is
 * dented before the object is destroyed.
 */
using UnityEngine;

/// <summary>
/// Uses the Rigidbody and AudioSource on its own object, and the arrow, FlashRed, myRadar and
/// GlassBreak references, without null checks, so all of them must exist.
/// </summary>
public class Cardamage2 : MonoBehaviour
{
	// Multiplier for how far a vertex can be moved by a collision
	public float maxMoveDelta = 1.0f;
	
	// Set the maximum Strenth pulled from the collision
	public float maxCollisionStrength = 50.0f;
	
	// Damp the Y (vertical) direction while demolishing
	public float YforceDamp = 0.1f;

	// Set impact Dir Manipulator, 1 is pulling the vertices towards collision direction, 0 is pushing them from the object center
	public float impactDirManipulator = 0.0f;
	
	// The range in which vertices will influence the collision
	public float demolutionRange = 0.5f;

    // Optional mesh filter list. If not set will find the mesh filter on the object the script is attached to instead.
	public MeshFilter[] optionalMeshList;

	// The found meshfilters in the child
	private MeshFilter[] meshfilters;
	
	// Calculated squared range of demolution
	private float sqrDemRange;
	
	/// <summary>
	/// The forward lookahead ray is throttled to once every fireRate seconds (0.5); the side pass
	/// rays use fireRate2 (0.1).
	/// </summary>
	private float fireRate = 0.5f;
	private float nextFire = 0.0f;
	private float fireRate2 = 0.1f;
	private float nextFire2;
	private bool GivenPoints;
	public GameObject car;
	
	// Collision strength
	float colStrength;
	
	// Relative velocity of the collision
	Vector3 colRelVel;
	
	// Direction to collision point from my pos
	Vector3 colPointToMe;
	/// <summary>
	/// Start overwrites this with 1000; it only feeds the vertical offset added to the collision
	/// velocity before deformation.
	/// </summary>
	public int myweight;
	public Renderer[] vehicle;
    public Texture2D[] mycolors;
    int randmaterial;
	public GameObject Particles;
	public AudioClip Explode;
	public GameObject FlashRed;
	public bool GotChoosen;
	public GameObject[] MyWheels;
	RaycastHit hit;
	Transform myTransform;
	public bool IsCar;
	public BoxCollider myCollider;
	public bool rotatable;
	Quaternion target;
	public int PointsToGive;
	public GameObject gamecontroller;
	public AudioClip CarHorn;
	public Renderer myRadar;
	Vector3 CarPos;
	/// <summary>
	/// Lane target read in FixedUpdate: "Left" steers to x = 3.5, "Middle" to 0, and any other
	/// value, including "Right", to -3.5.
	/// </summary>
	string whichside1;
	bool smashed;
	int randx;
	bool RaceEnded;
	float MySpeed;
	float speedrate;
	float wheelrotation;
	public int PassPoints;
	GameObject closest;
	GameObject closest1;
	public GameObject GlassBreak;
	public float CarSize;
	/// <summary>
	/// Time after which Update frees the wrecked Rigidbody's constraints and disables this script.
	/// </summary>
	float SinkTimer;
	Vector3 FrontSideRay;
	Vector3 BackSideRay;
	float MyOriginalSpeed;
	Vector3 raypos;
	bool PlayerPassingRight;
	bool PlayerPassingLeft;
	float PlayerPassingDist;
	/// <summary>
	/// Closest side-ray distance to the player seen while the player is alongside. Smaller values
	/// give a larger pass bonus.
	/// </summary>
	float PlayerPassingHiDist;
	bool PlayerCollidedWithMe;
	/// <summary>
	/// Height captured in Awake so lane placement keeps the car's spawn height.
	/// </summary>
	float myYpos;
	Quaternion originalRotation;
	public bool IsPolice;
	Transform PlayerPos;
	float distToPlayer;
	public GameObject MyPoliceCamera;
	bool cameCloseToPlayer;
	public bool IsSuspect;
	bool CoughtPlayer;
	int CurrentLevel;
	public  Renderer arrow;
	private bool GaveWay;
	private void Awake()
	{
		myTransform = transform;
		// Find the game controller so that messages can be sent to it
		gamecontroller = GameObject.FindGameObjectWithTag("GameController");
		// Cached before OnEnable runs so that each re-enable keeps the original y.
		myYpos = myTransform.position.y;
	}
	void OnEnable()
	{ 
		// The int overload returns 0–9, so values below 5 give an even split between the two outer
		// lanes.
		randx = Random.Range(0, 10);
		if(randx < 5)
		{
			myTransform.position = new Vector3(-3.5f, myYpos, myTransform.position.z);
			whichside1 = "Right";
		}
		else
		{
			myTransform.position = new Vector3(3.5f, myYpos, myTransform.position.z);
			whichside1 = "Left";
		}
	}
    void Start () 
    {
		// Falls back to the first BoxCollider in the hierarchy. OnMeshForce destroys this collider
		// after a crash.
		if(!myCollider)
		{
			myCollider = GetComponentInChildren<BoxCollider>();
		}
		
		// Starts above the 18-unit side-ray length, so the first real hit distance always replaces
		// it.
		PlayerPassingHiDist = 999;
		// Faces +90 yaw only when x is exactly 9, otherwise -90. Slerp clamps t to 1, so a frame
		// time of 0.01 s or more sets the rotation outright.
		if(rotatable)
		{
		    // source to rotate to
     		if(myTransform.position.x == 9)
			{
				target = Quaternion. Euler(0, 90, 0);
	
	 		      // Dampen towards the target rotation
		 		    myTransform.rotation = Quaternion.Slerp(myTransform.rotation, target,  Time.deltaTime * 100f);
			}
			else
			{
				target = Quaternion. Euler(0, -90, 0);
	
	 		      // Dampen towards the target rotation
		 		    myTransform.rotation = Quaternion.Slerp(myTransform.rotation, target,  Time.deltaTime * 100f);
			}
		}
		// Only IsPolice or IsSuspect cars show the arrow at start; Choosen turns it on for the
		// chosen car.
		if(!IsPolice && !IsSuspect)
		{
			arrow.enabled = false;
		}
		// OnEnable runs before Start on the first activation, so this roll replaces that first
		// lane. Later reactivations after SetActive(false) use only the OnEnable roll.
		randx = Random.Range(0, 10);
		if(randx < 5)
		{
			myTransform.position = new Vector3(-3.5f, myYpos, myTransform.position.z);
			whichside1 = "Right";
		}
		else
		{
			myTransform.position = new Vector3(3.5f, myYpos, myTransform.position.z);
			whichside1 = "Left";
		}
		if(!IsPolice && !IsSuspect)
		{
			FlashRed.active = false;
		}

		// Gives 0–11, so mycolors needs at least 12 textures. Every renderer in vehicle gets the
		// same one.
		randmaterial = Random.Range(0,12);
		foreach (var rend in vehicle)
        {
            rend.material.mainTexture = mycolors[randmaterial];
        }
	
		// A GameObject tagged "Player" must exist, or the next line throws.
		car = GameObject.FindWithTag("Player");
		PlayerPos = car.transform;
		// Find all child mesh filters, and either use the optional mesh filters defined in the editor, or find all mesh filters in children.
		if (optionalMeshList.Length>0){
			meshfilters = optionalMeshList;
			
		}else{
			meshfilters = GetComponentsInChildren<MeshFilter>();
			
		}

		// Calculate squared to avoid square roots later in calcuations.
		sqrDemRange = demolutionRange * demolutionRange ;
		myweight = 1000;
		CurrentLevel = 1;
		// Defaults that stay in effect when the saved mission is not between 1 and 9, including 0
		// when no key is stored.
		if(!IsPolice)
		{
			// Int overload: ordinary cars get 10–19 and IsPolice cars 50–59, as whole numbers.
			MySpeed = Random.Range(10, 20);
		}
		else
		{
			MySpeed = Random.Range(50, 60);
		}
		speedrate = 2f;
		// Each mission raises both speed bands and speedrate. For example, mission 5 gives an
		// ordinary car 20–29, and a chosen car then moves at MySpeed × 2.5.
		CurrentLevel = PlayerPrefs.GetInt("CurrentMission");
		if(CurrentLevel == 1)
		{
			if(!IsPolice)
			{
				MySpeed = Random.Range(10, 20);
			}
			else
			{
				MySpeed = Random.Range(50, 60);
			}
			speedrate = 2f;
		}
		else if(CurrentLevel == 2)
		{
			if(!IsPolice)
			{
			MySpeed = Random.Range(12, 22);
			}
			else
			{
			MySpeed = Random.Range(52, 62);
			}
			speedrate = 2.1f;
		}
		else if(CurrentLevel == 3)
		{
			if(!IsPolice)
			{
			MySpeed = Random.Range(14, 24);
			}
			else
			{
			MySpeed = Random.Range(54, 64);
			}
			speedrate = 2.2f;

		}
		else if(CurrentLevel == 4)
		{
			if(!IsPolice)
			{
			MySpeed = Random.Range(18, 28);
			}
			else
			{
			MySpeed = Random.Range(58, 68);
			}
			speedrate = 2.4f;

		}
		else if(CurrentLevel == 5)
		{
			if(!IsPolice)
			{
			MySpeed = Random.Range(20, 30);
			}
			else
			{
			MySpeed = Random.Range(60, 70);
			}
			speedrate = 2.5f;

		}
		else if(CurrentLevel == 6)
		{
			if(!IsPolice)
			{
			MySpeed = Random.Range(24, 34);
			}
			else
			{
			MySpeed = Random.Range(64, 74);
			}
			speedrate = 2.6f;

		}
		else if(CurrentLevel == 7)
		{
			if(!IsPolice)
			{
			MySpeed = Random.Range(26, 36);
			}
			else
			{
			MySpeed = Random.Range(66, 76);
			}
			speedrate = 2.8f;

		}
		else if(CurrentLevel == 8)
		{
			if(!IsPolice)
			{
			MySpeed = Random.Range(28, 38);
			}
			else
			{
			MySpeed = Random.Range(68, 78);
			}
			speedrate = 2.9f;

		}
		else if(CurrentLevel == 9)
		{
			if(!IsPolice)
			{
			MySpeed = Random.Range(30, 40);
			}
			else
			{
			MySpeed = Random.Range(70, 80);
			}
			speedrate = 3f;

		}
		// Baseline that lane-change and overtaking recovery never push the speed above.
		MyOriginalSpeed = MySpeed;
	}
	
	void FixedUpdate()
	{
		// All steering and speed changes stop once the car is smashed or has caught the player.
		if(!GivenPoints && !smashed && !CoughtPlayer) 
		{
			if(!IsPolice)
			{
			// A chosen car below 60 speeds up more the closer the player is: +0.5 per physics step
			// under 10 units and +0.01 in the 40–70 band.
			if(GotChoosen)
			{
				distToPlayer = Vector3.Distance(PlayerPos.position, transform.position);
				if(MySpeed < 60)
				{
					if(distToPlayer < 10)
					{	
					MySpeed += 0.5f;
					}
					else if(distToPlayer < 20)
					{
					MySpeed += 0.1f;
					}
					else if(distToPlayer < 30)
					{
					MySpeed += 0.07f;
					}
					else if(distToPlayer < 40)
					{
					MySpeed += 0.05f;
					}
					else if(distToPlayer < 70)
					{
					MySpeed += 0.01f;
					// Set only in the 40–70 band, and the slowdown below needs it.
					cameCloseToPlayer = true;
					}
				}
				// Once armed, the car slows in steps while it is faster than its original speed
				// and the player has fallen 50 or more units behind.
				if(cameCloseToPlayer && MySpeed > MyOriginalSpeed)
				{
					if(distToPlayer > 100 && MySpeed > 1f)
					{	
					MySpeed -= 0.8f;
					}
					else if(distToPlayer > 90 && MySpeed > 1f)
					{
					MySpeed -= 0.5f;
					}
					else if(distToPlayer > 80 && MySpeed > 1f)
					{
					MySpeed -= 0.1f;
					}
					else if(distToPlayer > 60 && MySpeed > 1f)
					{
					MySpeed -= 0.05f;
					}
					else if(distToPlayer > 50 && MySpeed > 1f)
					{
					MySpeed -= 0.01f;
					}
					
				}
			}
			// Moves 10% of the remaining x gap each step. From x = -3.5 toward 3.5, the first step
			// lands at -2.8.
			if(whichside1 == "Left")
			{
				myTransform.position = new Vector3(Mathf.Lerp(myTransform.position.x, 3.5f, 0.1f), myTransform.position.y, myTransform.position.z);
			}
			else if(whichside1 == "Middle")
			{
				myTransform.position = new Vector3(Mathf.Lerp(myTransform.position.x, 0f, 0.1f), myTransform.position.y, myTransform.position.z);
			}
			else
			{
				myTransform.position = new Vector3(Mathf.Lerp(myTransform.position.x, -3.5f, 0.1f), myTransform.position.y, myTransform.position.z);
			}
			}
			else
			{
				// IsPolice cars slow down near the player, speed up beyond 50 units and follow the
				// player's x.
				distToPlayer = Vector3.Distance(PlayerPos.position, transform.position);
				if(distToPlayer < 10 && MySpeed > 1f)
				{	
				MySpeed -= 0.5f;
				}
				else if(distToPlayer < 20 && MySpeed > 1f)
				{
				MySpeed -= 0.1f;
				}
				else if(distToPlayer < 30 && MySpeed > 1f)
				{
				MySpeed -= 0.05f;
				}
				else if(distToPlayer < 40 && MySpeed > 1f)
				{
				MySpeed -= 0.01f;
				}
				else if(distToPlayer > 100)
				{
				MySpeed += 0.1f;
				}
				else if(distToPlayer > 50)
				{
				MySpeed += 0.05f;
				}
				myTransform.position = new Vector3(Mathf.Lerp(myTransform.position.x, PlayerPos.position.x, 0.1f), myTransform.position.y, myTransform.position.z);
			}
			
			// wheelrotation is shared and advanced once per wheel, so each wheel in the loop gets
			// a slightly later angle. Mathf.Repeat keeps it in 0–360.
			foreach (GameObject wheel in MyWheels) 
			{
				wheelrotation = (wheelrotation + (30.0f * MySpeed)*Time.fixedDeltaTime);
				wheelrotation = Mathf.Repeat (wheelrotation, 360);
				wheel.gameObject.transform.localRotation = Quaternion.Euler(Mathf.Repeat (wheelrotation, 360), 0.0f, 0.0f);
			}

		}
		else if(CoughtPlayer)
		{
			// Holds a car that caught the player in place.
			gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
	}
	
	void Update () 
    {
		// The wreck sinks freely two seconds after the crash. Destroy, scheduled for five seconds,
		// removes it afterwards.
		if(smashed && Time.time > SinkTimer)
		{
			gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			enabled = false;
		}
		
		// Positive when the player is ahead in z. Above 30 the car has been left behind.
		float distance = car.transform.position.z - myTransform.position.z;
		if(distance > 30 && !smashed && !IsPolice)
		{
			if(!GotChoosen)
			{
				// Deactivates the car so it can be reused, and asks the controller for a
				// replacement. OnEnable rolls a new lane when it returns.
				gameObject.SetActive(false);
				gamecontroller.SendMessage("MakeNewCar");
			}
			else
			{
				gamecontroller.SendMessage("SuspectRanAway");
				enabled = false;
			}
		} 
			if(!RaceEnded && !smashed && !CoughtPlayer) 
            {
				// Non-chosen cars move at MySpeed. The chosen car moves at MySpeed × speedrate and
				// skips the pass scoring below.
				if(!GotChoosen)
				{
				 myTransform.Translate(Vector3.forward * Time.deltaTime * MySpeed);
				 raypos = myTransform.position;
				 raypos.y = 1f;
				 FrontSideRay = myTransform.position;
				 FrontSideRay.y = 1f;
				if(Time.time > nextFire2){
				nextFire2 = Time.time + fireRate2;
					
				// Right-hand ray. When it hits the player, ordinary cars record the pass distance,
				// while IsPolice cars switch to the +x lane on the player's side.
				if(Physics.Raycast(FrontSideRay, Vector3.right, out hit, 18))
				{
					if(hit.collider.gameObject.tag == "Player")
					{
						if(!IsPolice)
						{
						PlayerPassingLeft = true;
						PlayerPassingDist = hit.distance;
						if(PlayerPassingHiDist > PlayerPassingDist)
						{
							PlayerPassingHiDist = PlayerPassingDist;
						}
						}
						else
						{
							whichside1 = "Left";
							if(MySpeed < MyOriginalSpeed && !GotChoosen)
							{
								MySpeed += .1f;
							}
						}
					}
					else
					{
						// Scores a pass when this ray next hits something other than the player. A
						// ray that hits nothing leaves the pass pending.
						if(PlayerPassingLeft && !PlayerCollidedWithMe)
						{
						PlayerPassingLeft = false;
							// Bonus = round(PassPoints / (closest distance × 10)). With PassPoints
							// 100 and a closest distance of 1.2, that is round(8.33) = 8, which
							// beats the threshold of 6.
							if(Mathf.RoundToInt(PassPoints/(PlayerPassingHiDist*10)) > 6)
							{
						gamecontroller.SendMessage("CoinCollect", Mathf.RoundToInt(PassPoints/(PlayerPassingHiDist*10)));
							}
						}
					}
				}

				// Mirror of the right-hand check for the -x side, which targets the "Right" lane.
				if(Physics.Raycast(FrontSideRay, -Vector3.right, out hit, 18))
				{
					if(hit.collider.gameObject.tag == "Player")
					{
						if(!IsPolice)
						{
						PlayerPassingRight = true;
						PlayerPassingDist = hit.distance;
						if(PlayerPassingHiDist > PlayerPassingDist)
						{
							PlayerPassingHiDist = PlayerPassingDist;
						}
						}
						else
						{
							whichside1 = "Right";
							if(MySpeed < MyOriginalSpeed && !GotChoosen)
							{
								MySpeed += .1f;
							}
						}
					}
					else
					{
						if(PlayerPassingRight && !PlayerCollidedWithMe)
						{
						PlayerPassingRight = false;
						if(Mathf.RoundToInt(PassPoints/(PlayerPassingHiDist*10)) > 6)
							{
						gamecontroller.SendMessage("CoinCollect", Mathf.RoundToInt(PassPoints/(PlayerPassingHiDist*10)));
							}
						}
					}
				}
				}
				// The lookahead length equals the current speed, so faster cars react from farther
				// away.
				if (Time.time > nextFire && Physics.Raycast(raypos, Vector3.forward, out hit, MySpeed)) 
				{
						nextFire = Time.time + fireRate;
						FrontSideRay = myTransform.position;
						FrontSideRay.z += CarSize;
						FrontSideRay.y = 1f;
						BackSideRay = myTransform.position;
						BackSideRay.z -= CarSize;
						BackSideRay.y = 1f;
						// Asks a car tagged "Cars" directly ahead to move aside through GiveWay.
						if(IsPolice)
						{
							if(hit.collider.gameObject.tag == "Cars")
							{
								hit.collider.gameObject.SendMessage("GiveWay");
							}
						}
							// Side rays from points CarSize ahead and behind. The || stops at the
							// first hit, so hit describes that ray.
							if(Physics.Raycast(FrontSideRay, Vector3.right, out hit, 18) || Physics.Raycast(BackSideRay, Vector3.right, out hit, 18)
							   || Physics.Raycast(FrontSideRay, -Vector3.right, out hit, 18) || Physics.Raycast(BackSideRay, -Vector3.right, out hit, 18))
							{
								// A vehicle alongside sends this car to the middle lane with a
								// small slowdown. Any other object makes it swap outer lanes and
								// recover speed.
								if(hit.collider.gameObject.tag == "Cars" || hit.collider.gameObject.tag == "Player" || hit.collider.gameObject.tag == "Suspect")
								{
									whichside1 ="Middle";
									MySpeed -= 0.1f;
								}
								else
								{
									if(whichside1 == "Right")
									{
										whichside1 = "Left";
									}
									else
									{
									whichside1 = "Right";
									}
									if(MySpeed < MyOriginalSpeed)
									{
									MySpeed += .1f;
									}
								}
							}
				
				}
				
				}
				else
				{
					myTransform.Translate(Vector3.forward * Time.deltaTime * (MySpeed * speedrate));
				 if (Time.time > nextFire) 
				 {
						nextFire = Time.time + fireRate;
						raypos = myTransform.position;
						raypos.y = 1f;
						
						// The chosen car only reacts when the object ahead is a car, the player or
						// a suspect.
						if(Physics.Raycast(raypos, Vector3.forward, out hit, MySpeed * speedrate))
						{
						FrontSideRay = myTransform.position;
						FrontSideRay.z += CarSize;
						FrontSideRay.y = 1f;
						BackSideRay = myTransform.position;
						BackSideRay.z -= CarSize;
						BackSideRay.y = 1f;
						if(hit.collider.gameObject.tag == "Cars" || hit.collider.gameObject.tag == "Player" || hit.collider.gameObject.tag == "Suspect")
							{
							if(Physics.Raycast(FrontSideRay, Vector3.right, out hit, 18) || Physics.Raycast(BackSideRay, Vector3.right, out hit, 18)
							   || Physics.Raycast(FrontSideRay, -Vector3.right, out hit, 18) || Physics.Raycast(BackSideRay, -Vector3.right, out hit, 18))
							{
								if(hit.collider.gameObject.tag == "Cars" || hit.collider.gameObject.tag == "Player" || hit.collider.gameObject.tag == "Suspect")
								{
									whichside1 ="Middle";
									MySpeed -= 0.1f;
								}
								else
								{
									if(whichside1 == "Right")
									{
										whichside1 = "Left";
									}
									else
									{
									whichside1 = "Right";
									}
									if(MySpeed < MyOriginalSpeed)
									{
									MySpeed += .1f;
									}
								}
							 }
							}
						}
				
				}
				}
				
			}
				else
				{
					// Once the race has ended, the car is smashed or the player is caught, the
					// arrow is hidden.
					if(arrow.enabled)
					{
						arrow.enabled = false;
					}
				}
			
		
	}
	
	/// <summary>
	/// Called by an IsPolice car ahead. Only the first call swaps lanes, since nothing in this
	/// class clears GaveWay, and the chosen car ignores it.
	/// </summary>
	public void GiveWay()
	{
		if(!GaveWay && !GotChoosen)
		{
			GaveWay = true;
		if(whichside1 == "Right")
		{
			whichside1 = "Left";
		}
		else
		{
		whichside1 = "Right";
		}
		}
	}
	
	/// <summary>
	/// Marks this car as the target. The new tag makes other cars' side rays treat it as "Suspect",
	/// and Update now uses the faster chosen-car movement.
	/// </summary>
	public void Choosen()
	{
		FlashRed.active = true;
		arrow.enabled = true;
		GotChoosen = true;
		myRadar.enabled = true;
		gameObject.tag = "Suspect";
	}
	
	/// <summary>
	/// A player hit on a chosen car wrecks it. On an IsPolice car it catches the player. On any
	/// other car it sounds the horn and cancels pass bonuses. Any other collision, including one
	/// after the wreck, just sounds the horn.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "Player" && !smashed)
		{
			if(GotChoosen)
			{
			// Each wheel gets its own collider and Rigidbody, is unparented, and is destroyed five
			// seconds later.
			foreach (GameObject wheel in MyWheels) 
			{
				wheel.gameObject.AddComponent<BoxCollider>();
				BoxCollider wheelbox = wheel.gameObject.GetComponent("BoxCollider") as BoxCollider;
				wheelbox.size = new Vector3(0.35f, 0.65f, 0.65f);
				wheel.gameObject.AddComponent<Rigidbody>();
				wheel.transform.parent = null;
				wheel.GetComponent<Rigidbody>().velocity = Vector3.up * 2.0f;
				wheel.GetComponent<Rigidbody>().velocity = Vector3.forward * 10.0f;
				wheel.GetComponent<Rigidbody>().angularVelocity = Vector3.forward * 5.0f;
				wheel.GetComponent<Rigidbody>().angularVelocity = Vector3.up * 5.0f;
				Destroy(wheel.gameObject, 5.0f);
			}
			// The multiplier rises with impact speed. At 60 units relative speed and PointsToGive
			// 10, the award is 3 × 10 = 30.
			if(collision.relativeVelocity.magnitude > 100)
			{
				gamecontroller.SendMessage("CoinCollect", PointsToGive * 5);
			}
			else if(collision.relativeVelocity.magnitude > 70)
			{
				gamecontroller.SendMessage("CoinCollect", PointsToGive * 4);
			}
			else if(collision.relativeVelocity.magnitude > 50)
			{
				gamecontroller.SendMessage("CoinCollect", PointsToGive * 3);
			}
			else if(collision.relativeVelocity.magnitude > 30)
			{
				gamecontroller.SendMessage("CoinCollect", PointsToGive * 2);
			}
			else
			{
			gamecontroller.SendMessage("CoinCollect", PointsToGive);
			}
			gamecontroller.SendMessage("SmashedSuspect");
			GlassBreak.SetActive(true);
			// Only X stays frozen, so the wreck can tumble but keeps its lateral position.
			gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX;
			gameObject.GetComponent<Rigidbody>().velocity = Vector3.up * collision.relativeVelocity.z;
			gameObject.GetComponent<Rigidbody>().velocity += Vector3.forward * collision.relativeVelocity.z;
			gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.forward * collision.relativeVelocity.z;
			gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.up * collision.relativeVelocity.z;
			// Update uses this two-second delay to release the wreck and disable the script.
			SinkTimer = Time.time + 2;

				smashed = true;
				gameObject.tag = "Smashed";
				myRadar.enabled = false;
				if(collision.contacts.Length > 0)
				{
					// Total velocity of the collision, i removed y changes because with physics cars sometimes collison is way too high y wise
			        colRelVel = collision.relativeVelocity;
					// Folds forward impact into upward impact and drops z. A relative velocity of
					// (2, -3, 40) becomes (2, 43, 0).
					colRelVel.y = Mathf.Abs(colRelVel.y);
					colRelVel.y += Mathf.Abs(colRelVel.z);
			        colRelVel.z = 0;
			        // Add the weight impact difference to the Y (i had 500 weight in every car example), makes the weighted car damages more demolished
			        colRelVel.y +=  (2000/myweight * 10);
					
			        // The strength grows when the contact normal points toward the car's center.
			        // OnMeshForce clamps it to 0–1, so a negative value causes no dent.
			        colPointToMe = myTransform.position - collision.contacts[0].point;
			        colStrength = colRelVel.magnitude * Vector3.Dot(collision.contacts[0].normal, colPointToMe.normalized);
			        OnMeshForce( collision.contacts[0].point, colStrength);
				Destroy(gameObject, 5.0f);
				EndRace();
			}
			}
			else if(IsPolice)
			{
				// The controller receives the same message as when the chosen car escapes, and
				// this car halts.
				gamecontroller.SendMessage("SuspectRanAway");
				gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
				CoughtPlayer = true;
			}
			else
			{
				GetComponent<AudioSource>().PlayOneShot(CarHorn);
				// Blocks every later pass bonus from this car.
				PlayerCollidedWithMe = true;
			}
		}
		else
		{
			GetComponent<AudioSource>().PlayOneShot(CarHorn);
		}
	}
	
	/// <summary>
	/// Picks the "Cars" object farthest ahead in z; cars behind never qualify. Outside the three
	/// listed scenes it also checks "Buses" by absolute z gap, and a tie goes to the bus. With no
	/// match, the last stored result is returned.
	/// </summary>
	GameObject FindFarthest()
    {
        GameObject[] gos;
		
        gos = GameObject.FindGameObjectsWithTag("Cars");
        double distance = 0;
        foreach (GameObject go in gos)
        {
            float distance1 = (go.transform.position.z - myTransform.position.z);
            // If this game object is further than the one we previously thought was furthest, set it to the focus
			double curDistance = distance1;
            if (curDistance > distance)
            {
                closest = go;
                distance = curDistance;
            }
        }
		if(Application.loadedLevelName != "Scene01" && Application.loadedLevelName != "Scene02" && Application.loadedLevelName != "Scene03")
		{
        GameObject[] gos1;
		
        gos1 = GameObject.FindGameObjectsWithTag("Buses");
        double distance1 = 0;
        foreach (GameObject go in gos1)
        {
            float distance2 = Mathf.Abs(go.transform.position.z - myTransform.position.z);
            
			double curDistance = distance2;
            if (curDistance > distance1)
            {
                closest1 = go;
                distance1 = curDistance;
            }
        }
		if(distance > distance1)
		{
			return closest;
		}
		else
		{
			closest = closest1;
			return closest;
		}
		}
		else
		{
			return closest;
		}
    }
	
	/// <summary>
	/// External wreck trigger with a fixed launch and base points. The camera message is sent even
	/// when the car is already smashed.
	/// </summary>
	public void BrakeApart()
	{
		MyPoliceCamera.SendMessage("Detatch");
		if(!smashed)
		{
			foreach (GameObject wheel in MyWheels) 
			{
				wheel.gameObject.AddComponent<BoxCollider>();
				BoxCollider wheelbox = wheel.gameObject.GetComponent("BoxCollider") as BoxCollider;
				wheelbox.size = new Vector3(0.35f, 0.65f, 0.65f);
				wheel.gameObject.AddComponent<Rigidbody>();
				wheel.transform.parent = null;
				wheel.GetComponent<Rigidbody>().velocity = Vector3.up * 2.0f;
				wheel.GetComponent<Rigidbody>().velocity = Vector3.forward * 10.0f;
				wheel.GetComponent<Rigidbody>().angularVelocity = Vector3.forward * 5.0f;
				wheel.GetComponent<Rigidbody>().angularVelocity = Vector3.up * 5.0f;
				Destroy(wheel.gameObject, 5.0f);
			}
			gamecontroller.SendMessage("CoinCollect", PointsToGive);
			gamecontroller.SendMessage("SmashedSuspect");
			GlassBreak.SetActive(true);
			gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX;
			gameObject.GetComponent<Rigidbody>().velocity = Vector3.up * 5;
			gameObject.GetComponent<Rigidbody>().velocity += Vector3.forward * 5;
			gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.forward * 5;
			gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.up * 5.0f;
			SinkTimer = Time.time + 2;

				smashed = true;
				gameObject.tag = "Smashed";
				myRadar.enabled = false;
				Destroy(gameObject, 5.0f);
				EndRace();
			}
	}
	
	/// <summary>
	/// Setting RaceEnded stops all movement in Update.
	/// </summary>
	public void EndRace()
	{
		GetComponent<AudioSource>().PlayOneShot(Explode);
		RaceEnded = true;
	
	}
	
	/// <summary>
	/// Stops sound and motion and disables the script, which ends Update and FixedUpdate calls.
	/// </summary>
	public void StopAll()
	{
		GetComponent<AudioSource>().Stop();
		gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
		enabled = false;
		RaceEnded = true;
	}
	
	
    /// <summary>
    /// Packs the origin in xyz and the force in w. The Vector3 overload receives the xyz part.
    /// </summary>
    void OnMeshForce(Vector4 originPosAndForce)
    {
        OnMeshForce(originPosAndForce, originPosAndForce.w);
    }

    /// <summary>
    /// For each mesh, vertices within demolutionRange of the origin move by force × (1 − d²/range²)
    /// × maxMoveDelta. With range 0.5 and d = 0.25, weight = 0.0625/0.25 = 0.25, so a vertex moves
    /// by 0.75 × force.
    /// </summary>
    void OnMeshForce(Vector3 originPos, float force)
    {
        // Clamped to 0–1, so large collision strengths all give the same maximum dent.
        force = Mathf.Clamp01(force);
        for (int i = 0; i<meshfilters.Length; i++){
		// Iterate through all vertices of the mesh
        Vector3[] vertices = meshfilters[i].mesh.vertices;
        for(int index=0; index < vertices.Length; index++)
        {
            // Calculate the current world position of the vertex
            Vector3 vertexPos = Vector3.Scale(vertices[index], transform.localScale);
            // The scale comes from this object's localScale, while the position and rotation come
            // from each filter's own transform.
            Vector3 worldPos = meshfilters[i].transform.position + meshfilters[i].transform.rotation * vertexPos;
            // Direction to the vertex
            Vector3 dirToVertex = worldPos - originPos;
			// Direction to my own center
			Vector3 dirToCenter = transform.position - worldPos;
            // Calculate the influence by squared distance because it is more efficient than distance.
            if (dirToVertex.sqrMagnitude < sqrDemRange) {
                // Inverse weight of vertex based on distance
				float vertexWeight = Mathf.Clamp01(dirToVertex.sqrMagnitude / sqrDemRange);
				// Pulling force
                float vertextPull = force * (1.0f - vertexWeight)*maxMoveDelta;
                // Direction of the movement change
				Vector3 vertMoveDir = Vector3.Slerp(dirToVertex, dirToCenter, impactDirManipulator).normalized * vertextPull;
                // Move the vertex
				vertices[index] += Quaternion.identity * vertMoveDir;
            }
        }
        // Assign new vertices, calculate mesh bounds correctly and update the graphics.
        meshfilters[i].mesh.vertices = vertices;
		// Bounds must be recomputed after writing vertices, or culling uses the pre-crash extent.
		meshfilters[i].mesh.RecalculateBounds();
    }
	
	// Once every mesh is dented, the box collider is removed and gravity is turned on so the wreck
	// falls.
	Destroy(myCollider);
	gameObject.GetComponent<Rigidbody>().useGravity = true;
    }
}
