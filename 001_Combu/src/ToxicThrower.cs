using UnityEngine;

/// <summary>
/// Turret that lobs physics bullets so they reach the player's position after reachTime seconds.
/// </summary>
public class ToxicThrower : MonoBehaviour {

	Transform Tr;
	public Transform Player;

	bool CanShoot;

	public GameObject bullet;
	
	int shootrange;

	public AudioSource MyAudio;
	public AudioClip ShotSound;

	private float nextFire;
	float fireRate = 3.0f;

	// bullet's horizontal flying speed.
	public float reachTime = 1.5f;
	
	// if fired from too close, it looks ugly. enforce vertical only.
	public float verticalOnlyMin = 0.5f;

	public float MinFireRate = 2;
	public float MaxFireRate = 4;

	void Awake() {

		if(Player == null){
			Player = GameObject.FindWithTag("Player").GetComponent<Transform>();
		}

		Tr = transform;
		
	}
	
	void Start() {						//Using Insted of OnEnable

		InvokeRepeating("CheckForPlayer", 1.0f, 1.0f);
			
	}
	
	/// <summary>
	/// Only x is compared: it fires while the player is within 10 units left or right.
	/// </summary>
	void CheckForPlayer() {

			if(Player.position.x <= Tr.position.x + 10){
				if(Player.position.x >= Tr.position.x -10){
					CanShoot = true;
				}
				else{
					CanShoot = false;
				}
			}
			else {
				CanShoot = false;
			}
		
	}

	void Update () {

		if(CanShoot && Time.time > nextFire) {

			fireRate = Random.Range (MinFireRate, MaxFireRate);

			nextFire = Time.time + fireRate;

			var myBullet = Instantiate(bullet, Tr.position, Tr.rotation) as GameObject;

			// The arc assumes the bullet's Rigidbody falls under Physics.gravity.
			myBullet.GetComponent<Rigidbody>().velocity = CalculateVelocity(Player.position);
			
		}
		
	}

	Vector3 CalculateVelocity (Vector3 target)
	{		
		// get a vector from here to target.
		Vector3 distance = target - Tr.position;
		
		// Solves dy = vy*t - g*t²/2 for vy with t = reachTime. With dy = 0, g = 9.81 and t = 1.5,
		// vy = 7.36.
		float gravity = Physics.gravity.magnitude;
		
		// calculate vertical velocity we need for the horizonatl speed stays const.
		float verticalVelocity = distance.y / reachTime + 0.5f * gravity * reachTime;
		
		// well vertical only "arc" is not a good idea. in fact, ugly like hell. set minimum.
		if (TargetTooClose (target))
		{
			return new Vector3 (0, verticalVelocity, 0);
		}
		
		// here we go. split velocity into horizonatal and vectical components.
		return new Vector3 (distance.x / reachTime, verticalVelocity, distance.z / reachTime);
	}
	
	// another hack for "good looking" arc. we need minimum horizonatal distance from the target.
	// 2D distance sur ^^. 
	bool TargetTooClose (Vector3 target)
	{
		Vector3 T = target;
		// Horizontal distance only, with the target flattened to the turret's height.
		Vector3 targetBase = new Vector3 (T.x, Tr.position.y, T.z);	
		return Vector3.Distance (targetBase, Tr.position) <= verticalOnlyMin;
	}

	//GameOver
	
	public void GameOver () {	//Coming From Player

		// Stops the range poll, so CanShoot stays false.
		CancelInvoke ();
		CanShoot = false;

	}
	
}
