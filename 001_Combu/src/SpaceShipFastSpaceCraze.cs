/*
 * Controls one side-scrolling enemy ship that moves toward negative x. Start picks its speed and
 * height by EnemyType and its fire interval by WeaponType, then polls once a second until the
 * ship's renderer is visible, which sets CanAct. Until then it drifts left at 3 units/s; after
 * that, Movement applies the per-type path and Update fires through Shooting. Touching the player
 * within a 2×2 box hurts both sides. Damage taken adds up to MyHealth, which spawns an explosion
 * and a coin, reports score and destroys the ship.
 */
using UnityEngine;
using System.Collections;

public class SpaceShipFastSpaceCraze : MonoBehaviour {

	public GameObject Explosion;
	public float Health = 0.0f;
	bool Dead;

	Transform Tr;
	
	public Transform Player;
	Vector3 PlayerPosNoY;
	/// <summary>
	/// Holds the ship's offset from the player: positive x means the ship is ahead of the player.
	/// </summary>
	Vector3 dist;

	private float nextFire;
	float fireRate = 3.0f;

	public AudioClip ShotSound;

	Vector3 bullerPos;

	public int shootrange;
	public int EarnScoreValue;

	public int MyHealth;

	public int EnemyType = 1;

	int speed;

	public GameObject Coin;

	public GameObject UFOBullet;

	float MyYPos;

	//smothmove
	public float noise= 0;
	public MeshRenderer MyRenderer;
	bool CanAct;
	bool MoveUp;

	bool NoMove;

	//for fighter
	public int WeaponType = 1;

	AudioSource MyAudio;

	//for beam
	public GameObject MyWeapon;
	float WeaponRange;
	RaycastHit hitInfo;
	bool ShootingWeapon;
	float ShootingWeaponTimer;

	void Awake () {

		Player = GameObject.FindWithTag("Player").GetComponent<Transform>();
		
	}

	void Start() {						//Using Insted of OnEnable
		
		Tr = transform;

		MyAudio = Tr.GetComponent<AudioSource> ();

		Health = 0;


		if(EnemyType == 1){
			// Integer Random.Range excludes the top, so speed is 15–29 and the spawn height is −15
			// to 29.
			speed = Random.Range(15, 30);
			Tr.position = new Vector3(Tr.position.x, Random.Range(-15, 30), 0);
		}
		else if(EnemyType == 2){
			speed = Random.Range(5, 10);
			Tr.position = new Vector3(Tr.position.x, Random.Range(-10, 25), 0);
			MyYPos = Tr.position.y;
		}
		else if(EnemyType == 3){
			speed = Random.Range(2, 5);
		}
		else if(EnemyType == 4){

			speed = Random.Range(7, 12);
			MyYPos = Player.position.y;
		}
		else if(EnemyType == 5){
			speed = Random.Range(2, 5);
		}

		if(WeaponType == 1){
			fireRate = Random.Range (0.7f, 1.1f);
		}
		else if(WeaponType == 2){
			// These are integer overloads, so WeaponType 2 waits 4 or 5 seconds and WeaponType 3
			// waits 2 or 3.
			fireRate = Random.Range (4, 6);
		}
		else if(WeaponType == 3){
			fireRate = Random.Range (2, 4);
		}
		
		InvokeRepeating("CheckForPlayer", 1.0f, 1.0f);

	}
	/// <summary>
	/// Stops polling after the first check that finds the ship on screen, so CanAct is never
	/// cleared again.
	/// </summary>
	void CheckForPlayer() {

		if (MyRenderer.isVisible && !CanAct) {
			CanAct = true;
			
			CancelInvoke ("CheckForPlayer");

		}


	}


	void Update () {

		if(!Dead){

			if(ShootingWeapon){
				if(ShootingWeaponTimer > Time.time){
						// The beam ray grows 25 units per second over its 5-second life, reaching
						// about 125 units. Every frame it touches the player deals 1 damage, so
						// the damage depends on frame rate.
						WeaponRange += Time.deltaTime*25f;
						print ("weapon tange " + WeaponRange);
						if(Physics.Raycast(MyWeapon.transform.position, Tr.forward, out hitInfo, WeaponRange)){
							if(hitInfo.collider.gameObject.tag == "Player"){
								Player.SendMessage("GotHit", 1);
							}
						}
				}
				else{
					ShootingWeapon = false;
					MyWeapon.SetActive(false);
				}
			}



			dist.x = Tr.position.x - Player.position.x;
			dist.y = Tr.position.y - Player.position.y;

			PlayerPosNoY = Player.position;
			PlayerPosNoY.z = 0;

			//Getting Behind the Player
			if(Player.position.x - 50 > Tr.position.x && !Dead) {
				Die ();
			}

			if(dist.x < 2 &&
			   dist.y < 2 &&
			   dist.x > -2 &&
			   dist.y > -2){
				
				// Contact adds 100 to the ship's damage total, which kills it only if MyHealth is
				// 100 or less.
				GotHit (100);
				Player.SendMessage ("GotHit", 3);
			}

			//Smooth Move
			if(!CanAct && !NoMove){
				Tr.Translate(Vector3.right * Time.deltaTime * (-3f), Space.World);
			}

			if(!Dead && CanAct) {

				Movement ();

				// With shootrange 40, a ship 30 units ahead resets its cooldown and fires, while a
				// ship behind the player passes this test but fails the dist.x > 2 check below.
				if(Time.time > nextFire && dist.x < shootrange) {
					nextFire = Time.time + fireRate;

					bullerPos = Tr.position;
					bullerPos += Vector3.up * 1.5f;

					Vector3 bulletDirection = Player.localPosition - Tr.position;
					
					if(dist.x <= shootrange && dist.x > 2 && MyRenderer.isVisible){
						StartCoroutine(Shooting());
					}
					
				}
				
			}

		}

	}

	void Movement() {

		if(EnemyType == 1){
			Tr.Translate(Vector3.right * Time.deltaTime * (-speed), Space.World);
		}
		else if(EnemyType == 2){

			Tr.Translate(Vector3.right * Time.deltaTime * (-speed), Space.World);

			if(MoveUp){
				// Lerping toward MyYPos + 5 and turning at 4.5 makes a bob. Starting at 10, the
				// ship rises to 14.5, takes that as its new base, then falls back to 10, and so
				// on.
				Tr.position = new Vector3(Tr.position.x, Mathf.Lerp(Tr.position.y, MyYPos + 5, Time.deltaTime * (speed)), 0);

				if(Tr.position.y >= MyYPos + 4.5f || Tr.position.y > 30){
					MoveUp = false;
					MyYPos = Tr.position.y;
				}

			}
			else{
				Tr.position = new Vector3(Tr.position.x, Mathf.Lerp(Tr.position.y, MyYPos - 5, Time.deltaTime * (speed)), 0);

				if(Tr.position.y  <= MyYPos - 4.5f || Tr.position.y < -15){
					MoveUp = true;
					MyYPos = Tr.position.y;
				}

			}
		}
		else if(EnemyType == 3){

			Tr.Translate(Vector3.right * Time.deltaTime * (-speed), Space.World);

			Tr.position = new Vector3(Tr.position.x, Mathf.Lerp(Tr.position.y, PlayerPosNoY.y, Time.deltaTime * (speed)), 0);
		}
		else if(EnemyType == 4){
			Tr.Translate(Vector3.right * Time.deltaTime * (-speed), Space.World);
			
			if(MoveUp){
				Tr.position = new Vector3(Tr.position.x, Mathf.Lerp(Tr.position.y, MyYPos + 5, Time.deltaTime * (speed)), 0);
				
				if(Tr.position.y >= MyYPos + 4.5f || Tr.position.y > 30){
					MoveUp = false;

					// Type 4 re-centres each swing on the player's current height instead of its
					// own.
					MyYPos = PlayerPosNoY.y;
				}
				
			}
			else{
				Tr.position = new Vector3(Tr.position.x, Mathf.Lerp(Tr.position.y, MyYPos - 5, Time.deltaTime * (speed)), 0);
				
				if(Tr.position.y  <= MyYPos - 4.5f || Tr.position.y < -15){
					MoveUp = true;
					MyYPos = PlayerPosNoY.y;
				}
				
			}
		}
		else if(EnemyType == 5){

			Tr.Translate(Vector3.right * Time.deltaTime * (-speed), Space.World);
			
			Tr.position = new Vector3(Tr.position.x, Mathf.Lerp(Tr.position.y, PlayerPosNoY.y, Time.deltaTime * (speed)), 0);

			// Type 5 also spins about the world x axis while it tracks the player's height.
			Tr.Rotate(Vector3.right * Time.deltaTime * speed * 10, Space.World);
		}
	}

	IEnumerator Shooting () {

		if(WeaponType == 1){
			Instantiate(UFOBullet, Tr.position, UFOBullet.transform.rotation);

			MyAudio.PlayOneShot(ShotSound);
		}
		else if(WeaponType == 2){
			MyAudio.PlayOneShot(ShotSound);

			WeaponRange = 0;
			ShootingWeaponTimer = Time.time + 5f;
			ShootingWeapon = true;
			MyWeapon.SetActive(true);
		}
		else if(WeaponType == 3){

			// The loop bound is drawn again on every check, so the number of shots in one burst
			// varies.
			for(int i=0 ; i<Random.Range(4,8) ; i++){

			MyAudio.PlayOneShot(ShotSound);

			Instantiate(UFOBullet, Tr.position, UFOBullet.transform.rotation);
			
			}
		}
		
		yield return new WaitForSeconds( 0.1f );
		
	}

	IEnumerator WaitForSecond () {

		yield return new WaitForSeconds( 1f );
		
	}
	
	void GotHit (int val) {

		Health += val;
		
		if (Health >= MyHealth && !Dead) {
			
			Dead = true;
			
			var myRagdoll = Instantiate(Explosion, Tr.position, Tr.rotation) as GameObject;

			Instantiate(Coin, Tr.position, Coin.transform.rotation);

			Health = 0;
			// Reports EarnScoreValue through CoinCollect; the coin spawned above is a separate
			// pickup.
			Player.SendMessage("CoinCollect", EarnScoreValue);

			Destroy(myRagdoll.gameObject, 10);
			Destroy(gameObject);
		}
	}

	void GameOver () {	//Coming From Player

		Dead = true;
	}

	/// <summary>
	/// Unlike GotHit, this spawns no coin and reports no score.
	/// </summary>
	void Explode () {	//Coming From Player

		var myRagdoll = Instantiate(Explosion, Tr.position, Tr.rotation) as GameObject;
		Destroy(myRagdoll.gameObject, 10);
		Destroy(gameObject);
	}

	void Die() {	//Coming From Death Wall
		
		Dead = true;
		
		Health = 0;

		Destroy(gameObject);
	}
	
	void Respawn() {

		Dead = false;
		
	}
}
