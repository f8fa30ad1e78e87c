/*
 * Dents a parked car and pays the player when the object tagged Player hits it. Start reads the
 * player's truck choice from PlayerPrefs to set a weight that feeds the impact strength, and
 * collects the meshes to deform. The first player hit emits glass, dents the mesh, awards cash
 * from the strength and spawns a floating label; later hits only play a rate-limited small crash.
 */
using UnityEngine;

public class CarDamageAband : MonoBehaviour {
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
	public ParticleEmitter glassbreak;
	private bool GivenPoints;
	private GameObject Car;
	private float colStrength;
	private Vector3 colRelVel;
	private Vector3 colPointToMe;
	public TextMesh Points3D;
	private int points;
	private int mycars;
	private int myweight;

	public void Start () {
		Car = GameObject.FindWithTag("Player");
		if(optionalMeshList.Length > 0) {
			meshfilters = optionalMeshList;
		} else {
			meshfilters = GetComponentsInChildren<MeshFilter>();
		}
		 sqrDemRange = demolutionRange*demolutionRange;
		// Truck index 0 gives 2000 and each step down subtracts 100, ending at 1000 for index 10.
		// Any other stored value leaves myweight at 0.
		if(PlayerPrefs.HasKey("MyTruck")) {
			mycars = PlayerPrefs.GetInt("MyTruck");
		} else{
			mycars = 0;
		}
		if(mycars == 0) {
			myweight =2000;
		}
		else if(mycars == 1) {
			myweight = 1900;
		}
		else if(mycars == 2) {
			myweight = 1800;
		}
		else if(mycars == 3) {
			myweight = 1700;
		}
		else if(mycars == 4) {
			myweight = 1600;
		}
		else if(mycars == 5) {
			myweight = 1500;
		}
		else if(mycars == 6) {
			myweight = 1400;
		}
		else if(mycars == 7) {
			myweight = 1300;
		}
		else if(mycars == 8) {
			myweight = 1200;
		}
		else if(mycars == 9) {
			myweight = 1100;
		}
		else if(mycars == 10) {
			myweight = 1000;
		}
	}

	public void OnCollisionEnter (Collision collision) {
				
		if (collision.gameObject.tag == "Player") {
			
		if (!GivenPoints) {
				if(glassbreak) {
					glassbreak.Emit();
				}
			colRelVel = collision.relativeVelocity;
			colRelVel.y = Mathf.Abs(colRelVel.y);
			colRelVel.y += Mathf.Abs(colRelVel.z);
			colRelVel.z = 0f;
			// Integer division makes this term 20 only for weight 1000; every other weight from
			// 1100 to 2000 gives 2000/weight = 1, so the term is 10.
			colRelVel.y += 2000/myweight*10;
			colPointToMe = transform.position - collision.contacts[0].point;
			colStrength = colRelVel.magnitude * Vector3.Dot(collision.contacts[0].normal,colPointToMe.normalized);			
			OnMeshForce(collision.contacts[0].point, colStrength);
			// A strength of 15 pays round(30) = 30. The strength can be negative when the contact
			// normal points away from the centre, which gives a negative amount.
			points = Mathf.RoundToInt(2f * colStrength);
			
			GivenPoints = true;
			
			Car.SendMessage("AddCash", points);
			Car.SendMessage("CarDamaged");
			Points3D.text = "$" + points;
				// Spawns a copy of the label after its text is set, so the copy shows this hit's
				// amount at the car's position.
				Instantiate(Points3D, transform.position, Points3D.transform.rotation);
			if(Time.time > nextFire) {
				nextFire = Time.time + fireRate;
			GetComponent<AudioSource>().PlayOneShot(crashbig);
			}
		}
			else if(Time.time > nextFire) {
				nextFire = Time.time + fireRate;
				GetComponent<AudioSource>().PlayOneShot(crashsmall);
				} // nexttime
			} // car tag
	} // main collision

	public void OnMeshForce (Vector4 originPosAndForce) {
		OnMeshForce(originPosAndForce, originPosAndForce.w);
	}
	public void OnMeshForce (Vector3 originPos, float force) {
		force = Mathf.Clamp01(force);
		for(int j = 0; j < meshfilters.Length; j++) {
			Vector3[] vertices = meshfilters[j].mesh.vertices;
			 for (int i=0;i<vertices.Length;i++) {
			 
			 Vector3 v = Vector3.Scale(vertices[i], transform.localScale);
			 Vector3 vertexPos = meshfilters[j].transform.position + (meshfilters[j].transform.rotation * v);
			 Vector3 impactDir = vertexPos - originPos;
			 	Vector3 centerDir = transform.position - vertexPos;
			 
				if(impactDir.sqrMagnitude < sqrDemRange) {
					float pctToCenter = Mathf.Clamp01(impactDir.sqrMagnitude/sqrDemRange);
					float dmgStrength = force * (1f-pctToCenter) * maxMoveDelta;
					Vector3 dmgDir = Vector3.Slerp(impactDir, centerDir, impactDirManipulator).normalized * dmgStrength;
					
					vertices[i] += Quaternion.identity * dmgDir;
				}
			}
			meshfilters[j].mesh.vertices = vertices;
			meshfilters[j].mesh.RecalculateBounds();
		}
	}
}
