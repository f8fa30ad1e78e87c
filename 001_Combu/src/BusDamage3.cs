/*
 * Drives a traffic vehicle that picks a lane at random, moves along z at a speed tied to the
 * player's z velocity, and can be knocked off the road. Start picks the lane, finds the object
 * tagged Player, collects the meshes to dent and sets per-scene speed and hit increments.
 * FixedUpdate then moves it, keeps it level and eases it toward its lane. OnCollisionEnter counts
 * hits; at eight it launches the vehicle, dents the mesh through OnMeshForce and calls EndRace.
 * GiveWay, Smashed, EndRace and StopAll set flags that FixedUpdate reads.
 */
using UnityEngine;

public class BusDamage3 : MonoBehaviour {
	public float impactDirManipulator;
	public MeshFilter[] optionalMeshList;
	public AudioClip crashbig;
	public AudioClip crashsmall;
	 public float maxMoveDelta = 1f;
	public float maxCollisionStrength = 50f;
	public float YforceDamp = 0.1f;
	public float demolutionRange = 0.5f;
	float fireRate = 2f;
	private MeshFilter[] meshfilters;
	private float sqrDemRange;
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
	private string whichside1;
	private bool smashed;
	private int randx;
	private bool RaceEnded;
	private float MySeed;

	private float speedrate;

	private bool GaveWay;
	public Texture2D mycolors;
	private int NotChoosenHitRate;

	Transform myTransform;
	private int hitcount;
	
	public void Awake()
	{
		myTransform = transform;
	}

	public void Start () {
		// Values 0–4 put the vehicle at x = -3.5 and label it "Right"; values 5–9 put it at 3.5
		// and label it "Left". FixedUpdate later eases toward the x that matches the label.
		randx = Random.Range(0, 10);
		if(randx < 5) {
			myTransform.position = new Vector3(-3.5f, myTransform.position.y, myTransform.position.z);
			whichside1 = "Right";
		} else {
			myTransform.position = new Vector3(3.5f, myTransform.position.y, myTransform.position.z);
			whichside1 = "Left";
		}
		Car = GameObject.FindWithTag("Player");
		if(optionalMeshList.Length > 0) {
			meshfilters = optionalMeshList;
		} else {
			meshfilters = GetComponentsInChildren<MeshFilter>();
		}
		 sqrDemRange = demolutionRange*demolutionRange;
		myweight = 1000;

		speedrate = 5f;
		
		// Outside these nine scenes NotChoosenHitRate stays 0, so bullets and rockets never raise
		// hitcount and only a Player contact reaches the smash threshold.
		if(Application.loadedLevelName == "Scene13" || Application.loadedLevelName == "Scene14" || Application.loadedLevelName == "Scene15" ) {
			speedrate = 2f;
			NotChoosenHitRate = 1;
		}
		else if(Application.loadedLevelName == "Scene16"|| Application.loadedLevelName == "Scene17"|| Application.loadedLevelName == "Scene18") {
			speedrate = 1.5f;
			NotChoosenHitRate = 2;
		}
		else if(Application.loadedLevelName == "Scene19" || Application.loadedLevelName == "Scene20" || Application.loadedLevelName == "Scene21") {
			speedrate = 1f;
			NotChoosenHitRate = 3;
		}
	}
	
	public void FixedUpdate() {
		// With the player moving at +20 on z and speedrate 5, MySeed is -4, so the vehicle travels
		// 4 units per second toward -z, relative to the player.
		MySeed = -Car.GetComponent<Rigidbody>().velocity.z / speedrate;
		float Distz = Car.transform.position.z - myTransform.position.z;
		
		// Fires once the vehicle is more than 10 units ahead of the player on z. Destroy takes
		// effect at the end of the frame, so the rest of this step still runs.
		if(Distz < -10f && !smashed)
		{
			Car.SendMessage("MakeNewBus", SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		}	

		if(!RaceEnded) {
			myTransform.Translate(Vector3.forward * Time.deltaTime * MySeed);
			
			// The rotation is reset after each move so the next Translate stays along world z.
			// Once RaceEnded is set this stops, which keeps the spin applied on impact.
			myTransform.rotation = Quaternion.identity;
			myTransform.position = new Vector3(myTransform.position.x, -0.8002403f, myTransform.position.z);
		}
		
		if (!GivenPoints) {
			if (whichside1 == "Left") {
				// Moves 20% of the remaining gap per physics step; a lane 7 units away is about
				// 1.4 units closer after one step.
				myTransform.position = new Vector3(Mathf.Lerp(myTransform.position.x, 3.5f, 0.2f),myTransform.position.y, myTransform.position.z);
			} else {
				myTransform.position = new Vector3(Mathf.Lerp(myTransform.position.x, -3.5f, 0.2f),myTransform.position.y, myTransform.position.z);
			}
		}
	}
	
	public void GiveWay () {
		// Flips the lane label once only, so later calls leave the vehicle heading for the lane it
		// switched to.
		if(!GaveWay) {

			GaveWay = true;
			if(whichside1 == "Right") {
				whichside1 = "Left";
			} else {
				whichside1 = "Right";
			}
		}
	}
	
	public void Smashed () {
		if(!GivenPoints) {

			gameObject.tag = "Smashed";
			vehicle.material.mainTexture = mycolors;
			GivenPoints = true;
		}
	}

	public void OnCollisionEnter (Collision collision) {
		
		if (collision.gameObject.tag == "Bullet" || collision.gameObject.tag == "Player" || collision.gameObject.tag == "Rocket") {

			if(collision.gameObject.tag == "Rocket") {
				hitcount += NotChoosenHitRate;
			} else if(collision.gameObject.tag == "Player") {
				// A player contact jumps straight to the threshold of eight, while bullets and
				// rockets add 1, 2 or 3 per hit depending on the scene.
				hitcount = 8;
				
			} else {
				hitcount += NotChoosenHitRate;
			}

			if(hitcount >= 8 && !smashed) {
				// Releasing the constraints and setting a fixed velocity throws the vehicle up,
				// back along -z and toward the side its lane label names.
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
				if (whichside1 == "Right") {
					GetComponent<Rigidbody>().velocity = new Vector3(-10f,5f,-10f);
					myTransform.Rotate(Vector3.up * 15f);
				}
				else {
					GetComponent<Rigidbody>().velocity = new Vector3(10f ,5f, -10f);
					myTransform.Rotate(Vector3.up * -15f);
				}
				
				// Plays crashbig only if two seconds have passed since the last crash sound.
				if(Time.time > nextFire) {
					nextFire = Time.time + fireRate;
					GetComponent<AudioSource>().Stop();
					GetComponent<AudioSource>().volume = 1f;
					GetComponent<AudioSource>().PlayOneShot(crashbig);
				}
				else if(Time.time > nextFire) {
					nextFire = Time.time + fireRate;
					GetComponent<AudioSource>().Stop();
					GetComponent<AudioSource>().volume = 1f;
					GetComponent<AudioSource>().PlayOneShot(crashsmall);
				}
				colRelVel = collision.relativeVelocity;
				colRelVel.y = Mathf.Abs(colRelVel.y);
				// With relative velocity (0, 0, -10): y becomes 0 + 10 + 20 = 30 and z becomes 0.
				// The added 20 comes from the integer division 2000/1000 = 2, times 10.
				colRelVel.y += Mathf.Abs(colRelVel.z);
				colRelVel.z = 0f;
				colRelVel.y += 2000/myweight*10;
				colPointToMe = myTransform.position - collision.contacts[0].point;
				// Scales the speed by how closely the contact normal points from the contact
				// toward the centre. At a dot of 0.5 this gives 15, which OnMeshForce clamps to 1.
				colStrength = colRelVel.magnitude * Vector3.Dot(collision.contacts[0].normal,colPointToMe.normalized);
				OnMeshForce(collision.contacts[0].point, colStrength);
				if(!smashed) {
					smashed = true;
					// A bullet is destroyed on the first smash and, like a rocket, calls Smashed
					// and sends Detonate. A player contact does neither, so the tag and texture
					// stay as they are.
					if (collision.gameObject.tag == "Bullet") {
						Destroy (collision.gameObject);
						Smashed();
						Car.SendMessage("Detonate", SendMessageOptions.DontRequireReceiver);
					} else if (collision.gameObject.tag == "Rocket") {
						Smashed();
						Car.SendMessage("Detonate", SendMessageOptions.DontRequireReceiver);
					}
					
					Destroy(gameObject,5f);
				}
				EndRace();
			}
		}
	}

	public void EndRace () {
		// Only sets the clip and does not play it. RaceEnded stops the forward drive in
		// FixedUpdate.
		GetComponent<AudioSource>().clip = fireburning;
		RaceEnded = true;
	}
	
	public void StopAll () {
		GetComponent<AudioSource>().Stop();
		enabled = false;
		RaceEnded = true;

	}
	public void OnMeshForce (Vector4 originPosAndForce) {
		// The Vector4's xyz is the impact point and w is the force, so the point and force can
		// travel in one argument.
		OnMeshForce(originPosAndForce, originPosAndForce.w);
	}
	public void OnMeshForce (Vector3 originPos, float force) {
		// Clamping means any strength of 1 or more dents the same amount, and a negative strength
		// dents nothing.
		force = Mathf.Clamp01(force);
		for(int j = 0; j < meshfilters.Length; j++) {
			Vector3[] vertices = meshfilters[j].mesh.vertices;
			 for (int i=0;i<vertices.Length;i++) {
			 
			 Vector3 v = Vector3.Scale(vertices[i], transform.localScale);
			 // Estimates a world position from the root's scale and the filter's rotation and
			 // position; the filter's own scale is not applied.
			 Vector3 vertexPos = meshfilters[j].transform.position + (meshfilters[j].transform.rotation * v);
			 Vector3 impactDir = vertexPos - originPos;
			 	Vector3 centerDir = transform.position - vertexPos;
			 
				if(impactDir.sqrMagnitude < sqrDemRange) {
					// With demolutionRange 0.5 (square 0.25), a vertex 0.25 away has a squared
					// distance of 0.0625, so pctToCenter is 0.25 and it moves force × 0.75 ×
					// maxMoveDelta.
					float pctToCenter = Mathf.Clamp01(impactDir.sqrMagnitude / sqrDemRange);
					float dmgStrength = force * (1f-pctToCenter) * maxMoveDelta;
					Vector3 dmgDir = Vector3.Slerp(impactDir, centerDir, impactDirManipulator).normalized * dmgStrength;
					
					// Multiplying by Quaternion.identity leaves dmgDir unchanged, so the
					// world-oriented offset is added to the stored vertex as is.
					vertices[i] += Quaternion.identity * dmgDir;
				}
			}
			meshfilters[j].mesh.vertices = vertices;
			meshfilters[j].mesh.RecalculateBounds();
		}
	}
}
