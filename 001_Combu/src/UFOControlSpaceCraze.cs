/*
 * An enemy that drifts down along its own up axis and takes health, shot odds, fire rate and range
 * from the loaded scene and a saved difficulty key. FixedUpdate moves it by MoveInType, which the
 * SetMoveInType message sets. Update measures distance to the PlayerCar object, fires in the style
 * named by the Bazoca string when cooldown and range allow, and rolls whether the next volley
 * fires. GotHit adds damage until MyHealth, then spawns a ragdoll and coin and reports rewards.
 * Die and Explode remove it and report PassedMe.
 */
using UnityEngine;
using System.Collections;

public class UFOControlSpaceCraze : MonoBehaviour
{
	
		public GameObject myRagDoll;
		public float Health;
		private bool Dead;
		
		private Transform Tr;
		public Transform Player;
		private Vector3 PlayerPosNoY;
		
		private float  	dist;
		private float  nextFire ;
		private float fireRate = 3.0f;
		private bool CanShoot ;

		public AudioClip ShotSound ;
		private Vector3 bullerPos;
		
		private bool gotSpoted;
		public AudioClip WarningSound;
		
		public AudioClip DieSound;

		public string Bazoca;
		private int g;
		private string whichAnim;
		public int shootrange;
		/// <summary>
		/// Set to 15 in Start. Every weapon style except ShotGun and MiniMarine deals direct damage
		/// only inside this distance.
		/// </summary>
		private float DamageRange;
		public int EarnScoreValue;

		private float stopTime;
		public int DamageValue;

		private float yVelocity ;
		private float newPosition;
		private float movetopos ;
		
		private bool TurnLeft;
		private bool TurnRight;
		
		private float NewRotation;
		private float yVelocity2 ;
		public int MyHealth;
		
		public int speed;
		public GameObject Coin;
		public Transform PlayerContainer;
		private int CanShotProbability ;
		
		public GameObject UFOBullet;
		public float noise;

		/// <summary>
		/// A roll of 0..9 must exceed this value. At 7.9 only 8 or 9 pass, so 20% of volleys fire.
		/// </summary>
		public float ProbabilityFactor;
		
		private int MoveInType ;

		private Vector3 zapNoise = Vector3.zero;

		public float smoothTime = 0.3f;
		public MeshRenderer MyRenderer;
	
	void Awake ()
	{
		Player	= GameObject.FindWithTag("Player").GetComponent<Transform>();
		PlayerContainer = GameObject.FindWithTag("PlayerCar").GetComponent<Transform>();
	}
	
	
	void Start ()
	{
			Tr = transform;
			Health = 0;
			DamageRange = 15f;
		g = UnityEngine.Random.Range (0, 10);
		
		// Hard is checked first, so it wins if several keys exist. Other scenes keep the inspector
		// values and a fireRate of 3. For example, Scene03 Medium gives 6.6 (rolls 7-9, 30%),
		// health 4 and range 21.
		if (Application.loadedLevelName == "Scene01") {
			if(PlayerPrefs.HasKey("Level01Hard"))
			{
				ProbabilityFactor = 7.9f;
				// The float Range gives a cooldown between 2.7 and 3.1 seconds.
				fireRate = UnityEngine.Random.Range (2.7f, 3.1f);
				MyHealth = 2; 
				shootrange = 16;
			}
			else if(PlayerPrefs.HasKey("Level01Medium"))
			{
				ProbabilityFactor = 8.1f;
				fireRate = UnityEngine.Random.Range (2.8f, 3.2f);
				MyHealth = 2;
				shootrange = 15;
			}
			else if(PlayerPrefs.HasKey("Level01Easy"))
			{
				ProbabilityFactor = 8.3f;
				fireRate = UnityEngine.Random.Range (2.9f, 3.3f);
				MyHealth = 1;
				shootrange = 14;
			}
			else
			{
				ProbabilityFactor = 8.5f;
				fireRate = UnityEngine.Random.Range (3f, 3.4f);
				MyHealth = 1;
				shootrange = 13;
			}
		} else if (Application.loadedLevelName == "Scene02") {
				if(PlayerPrefs.HasKey("Level02Hard"))
			{
				ProbabilityFactor = 7.2f;
				fireRate = UnityEngine.Random.Range (2.7f, 3.1f);
				MyHealth = 3; 
				shootrange = 19;
			}
			else if(PlayerPrefs.HasKey("Level02Medium"))
			{
				ProbabilityFactor = 7.4f;
				fireRate = UnityEngine.Random.Range (2.8f, 3.2f);
				MyHealth = 3;
				shootrange = 18;
			}
			else if(PlayerPrefs.HasKey("Level02Easy"))
			{
				ProbabilityFactor = 7.6f;
				fireRate = UnityEngine.Random.Range (2.9f, 3.3f);
				MyHealth = 2;
				shootrange = 17;
			}
			else
			{
				ProbabilityFactor = 7.8f;
				fireRate = UnityEngine.Random.Range (3f, 3.4f);
				MyHealth = 2;
				shootrange = 16;
			}

		}
		if (Application.loadedLevelName == "Scene03") {
				if(PlayerPrefs.HasKey("Level03Hard"))
			{
				ProbabilityFactor = 6.4f;
				fireRate = UnityEngine.Random.Range (2.7f, 3.1f);
				MyHealth = 4; 
				shootrange = 22;
			}
			else if(PlayerPrefs.HasKey("Level03Medium"))
			{
				ProbabilityFactor = 6.6f;
				fireRate = UnityEngine.Random.Range (2.8f, 3.2f);
				MyHealth = 4;
				shootrange = 21;
			}
			else if(PlayerPrefs.HasKey("Level03Easy"))
			{
				ProbabilityFactor = 6.8f;
				fireRate = UnityEngine.Random.Range (2.9f, 3.3f);
				MyHealth = 3;
				shootrange = 20;
			}
			else
			{
				ProbabilityFactor = 7f;
				fireRate = UnityEngine.Random.Range (3f, 3.4f);
				MyHealth = 3;
				shootrange = 19;
			}

		}
		if (Application.loadedLevelName == "Scene04") {
				if(PlayerPrefs.HasKey("Level04Hard"))
			{
				ProbabilityFactor = 5.6f;
				fireRate = UnityEngine.Random.Range (2.7f, 3.1f);
				MyHealth = 5; 
				shootrange = 25;
			}
			else if(PlayerPrefs.HasKey("Level04Medium"))
			{
				ProbabilityFactor = 5.8f;
				fireRate = UnityEngine.Random.Range (2.8f, 3.2f);
				MyHealth = 5;
				shootrange = 24;
			}
			else if(PlayerPrefs.HasKey("Level04Easy"))
			{
				ProbabilityFactor = 6f;
				fireRate = UnityEngine.Random.Range (2.9f, 3.3f);
				MyHealth = 4;
				shootrange = 23;
			}
			else
			{
				ProbabilityFactor = 6.2f;
				fireRate = UnityEngine.Random.Range (3f, 3.4f);
				MyHealth = 4;
				shootrange = 22;
			}
		
		}
		if (Application.loadedLevelName == "Scene05") {
				if(PlayerPrefs.HasKey("Level05Hard"))
			{
				ProbabilityFactor = 4.8f;
				fireRate = UnityEngine.Random.Range (2.7f, 3.1f);
				MyHealth = 6; 
				shootrange = 28;
			}
			else if(PlayerPrefs.HasKey("Level05Medium"))
			{
				ProbabilityFactor = 5f;
				fireRate = UnityEngine.Random.Range (2.8f, 3.2f);
				MyHealth = 6;
				shootrange = 27;
			}
			else if(PlayerPrefs.HasKey("Level05Easy"))
			{
				ProbabilityFactor = 5.2f;
				fireRate = UnityEngine.Random.Range (2.9f, 3.3f);
				MyHealth = 5;
				shootrange = 26;
			}
			else
			{
				ProbabilityFactor = 5.4f;
				fireRate = UnityEngine.Random.Range (3f, 3.4f);
				MyHealth = 5;
				shootrange = 25;
			}
		}

		
		// Targets the opposite side: a spawn at negative x heads for 15, otherwise for -15.
		// MoveInType 2 and 3 use this target.
		if(Tr.position.x <0)
		{
			movetopos = 15f;
		}
		else
		{
			movetopos = -15f;
		}
	}

	void FixedUpdate() {
				// Inside FixedUpdate, Time.deltaTime is the fixed step. Type 1 descends at
				// noise*30 per second plus a wobble of PingPong-0.5, i.e. -0.5..0.5 times noise
				// each step, with x clamped to -8..8.
				if (MoveInType == 1) {
						Tr.position += transform.up * Time.deltaTime * ((-noise) * 30);
						Tr.position += transform.right * (Mathf.PingPong (Time.fixedTime, 1) - 0.5f) * noise;
						if (Tr.position.x > 8f) {
								Tr.position = new Vector3 (8f, Tr.position.y, Tr.position.z);
						}
						if (Tr.position.x < -8f) {
								Tr.position = new Vector3 (-8f, Tr.position.y, Tr.position.z);
						}
				} else if (MoveInType == 2) {
						// Type 2 descends at noise*15 and eases x toward movetopos. It overwrites
						// smoothTime with 10, and that value stays for the JetPack patrol in
						// Update.
						smoothTime = 10f;
						Tr.position += transform.up * Time.deltaTime * ((-noise) * 15);
						newPosition = Mathf.SmoothDamp (Tr.position.x, movetopos, ref yVelocity, smoothTime);
						
						Tr.position = new Vector3 (newPosition, Tr.position.y, Tr.position.z);
				} else if(MoveInType == 3)
				{
						// Type 3 descends at noise*10 and eases x with smoothTime 5. Any other
						// value, including the default 0, descends at noise*20.
						smoothTime = 5f;
						Tr.position += transform.up * Time.deltaTime * ((-noise) * 10);
						newPosition = Mathf.SmoothDamp (Tr.position.x, movetopos, ref yVelocity, smoothTime);

						Tr.position = new Vector3 (newPosition, Tr.position.y, Tr.position.z);
				}else {
						Tr.position += transform.up * Time.deltaTime * ((-noise) * 20);
				}

		}
		void SetMoveInType(int val)
		{
				MoveInType = val;
		}
	void Update () {
		   
				// Range is the 3D distance to the PlayerCar container, not to Player.
				dist = Vector3.Distance(PlayerContainer.position, Tr.position) ;

				PlayerPosNoY = PlayerContainer.position;
				PlayerPosNoY.z = 0f;

				// Falling 35 units below the container removes the enemy and counts as the player
				// passing it.
				if (PlayerContainer.position.y - 35f > Tr.position.y && !Dead) {
						Die();
				}

				if (!Dead ) {
			
						// Spotting happens on the first living Update, with no visibility test.
						if (!gotSpoted) {
								gotSpoted = true;
								Player.gameObject.SendMessage ("SpotZombie");
				Tr.gameObject.tag = "UFO";
						}
						
						// The cooldown restarts even when CanShoot is false, so a failed roll
						// costs a full interval. CanShoot starts false, so the first in-range
						// volley never fires.
						if (Time.time > nextFire && dist < shootrange) {
								nextFire = Time.time + fireRate;
								if (CanShoot) {
						if(Bazoca == "ShotGun")
						{
										GetComponent<AudioSource>().PlayOneShot(ShotSound);
						}
									// Shots spawn 1.5 units up; Bazoca and Grenade shots are also
									// pulled 1.5 back along z.
									bullerPos = Tr.position;
									bullerPos += Vector3.up * 1.5f;
									// The shot faces along Player's local position minus this
									// world position, with z removed.
									Vector3 pp = Player.localPosition - Tr.position;
									if(Bazoca == "Bazoca" || Bazoca == "Grenade" )
									{bullerPos -= Vector3.forward *1.5f;}
									pp.z = 0;
									// Flame, Energy and MiniMarine get no projectile here;
									// MiniMarine spawns its own below with the prefab's rotation.
									if(Bazoca != "Flame" && Bazoca != "Energy" && Bazoca != "MiniMarine")
									{
											Instantiate(UFOBullet, bullerPos, Quaternion.LookRotation(pp));
									}
									
									// ShotGun hits anywhere within shootrange. Other styles also
									// need dist under 15, so in Scene05 Hard (range 28) a Rifle at
									// 20 spawns a bullet but sends no GotHit.
									if(Bazoca == "ShotGun")
									{
										Player.gameObject.SendMessage("GotHit",DamageValue);
									}
									if(Bazoca == "Flame"  && dist < DamageRange)
									{
										Player.gameObject.SendMessage("GotHit",DamageValue);
									}
									if(Bazoca == "Energy" && dist < DamageRange)
									{
											stopTime = Time.time + .2f;
											zapNoise = new Vector3(Random.Range(-1f, 1f), 0, Random.Range(-1f, 1f))  * 0.5f;
										GetComponent<AudioSource>().PlayOneShot(ShotSound);
												Player.gameObject.SendMessage("GotHit",DamageValue);
									}
									if(Bazoca == "Rifle"  && dist < DamageRange)
									{
										GetComponent<AudioSource>().PlayOneShot(ShotSound);
										Player.gameObject.SendMessage("GotHit",DamageValue);
									}
									if(Bazoca == "Sniper"  && dist < DamageRange)
									{
										GetComponent<AudioSource>().PlayOneShot(ShotSound);
										Player.gameObject.SendMessage("GotHit",DamageValue);
									}
									// dist > 0 rules out an exactly coincident position.
									if(Bazoca == "JetPackPistol" && dist < DamageRange && dist > 0)
									{
											GetComponent<AudioSource>().PlayOneShot(ShotSound);
											Player.gameObject.SendMessage("GotHit", DamageValue);
									}
									if(Bazoca == "JetPack2Pistols" && dist < DamageRange && dist > 0)
									{
											GetComponent<AudioSource>().PlayOneShot(ShotSound);
											Player.gameObject.SendMessage("GotHit", DamageValue);
									}
									// MiniMarine fires only while its mesh is visible to a camera.
									if(Bazoca == "MiniMarine" && dist <= shootrange && MyRenderer.isVisible)
									{
											g = UnityEngine.Random.Range (0, 10);
											Instantiate(UFOBullet, Tr.position, UFOBullet.transform.rotation);
											GetComponent<AudioSource>().PlayOneShot(ShotSound);
									}

					
								}
				 				
						
								// The integer Range gives 0..9 and decides whether the next volley
								// fires.
								CanShotProbability = UnityEngine.Random.Range(0, 10);
						if(CanShotProbability > ProbabilityFactor)
						{
							CanShoot = true;
						}
						else
						{
							CanShoot = false;
						}

						}

				// JetPack types patrol between -3.9 and 3.9, reversing once x passes ±3.8. They
				// share yVelocity with FixedUpdate, and smoothTime is 0.3 unless a MoveInType
				// changed it.
				if(Bazoca == "JetPackPistol" || Bazoca == "JetPack2Pistols")
				{
					if(Tr.position.x >= 3.8f)
					{
						movetopos = -3.9f;
					}
					else if(Tr.position.x <= -3.8f)
					{
						movetopos = 3.9f;
					}

						newPosition = Mathf.SmoothDamp(Tr.position.x, movetopos, ref yVelocity, smoothTime);
						Tr.position = new Vector3(newPosition, Tr.position.y, Tr.position.z);
					}
			}

		}
	IEnumerator WaitForSecond()
	{
		yield return new WaitForSeconds(1);
	}
	void GotHit( int val)
	{
		Health = Health + val;
		// Hits below MyHealth cause no reaction, and hits after death are ignored. The ragdoll
		// copies the current pose, is removed after 10 s, and both reward messages carry
		// EarnScoreValue.
		if(Health >= MyHealth && !Dead)
		{
			Dead = true;
			GameObject crate = Instantiate(myRagDoll, Tr.position, Tr.rotation) as GameObject;
			Instantiate(Coin, Tr.position, Coin.transform.rotation);
			Health = 0;
			Player.SendMessage("CoinCollect", EarnScoreValue);
			Player.SendMessage("Kills", EarnScoreValue);
			Destroy(crate.gameObject,10f);
			Destroy(gameObject);
		}
	}
	
	void GameOver() 
		{
		// Setting Dead stops firing and patrol in Update, but FixedUpdate's drift continues.
		Dead = true;
		
		// For MiniMarine, g 0-3, 4-6, 7-9 and 10-12 pick emoution-1 to 4 and set TurnLeft, while
		// 13-14 pick dance and set TurnRight.
		g = Random.Range (0, 15);
		
		if (g <= 5) {
			whichAnim = "idle_01"; 
		} else if (g <= 10) {
			whichAnim = "idle_02"; 
			
		} else {
			whichAnim = "idle_03";
		}
			if(Bazoca == "MiniMarine")
			{
				if(g <= 3)
				{
					whichAnim = "emoution-1";
					TurnLeft = true;
				}
				else if(g <= 6)
				{
					whichAnim = "emoution-2";
					TurnLeft = true;
				}
				else if(g <= 9)
				{
					whichAnim = "emoution-3"	;
					TurnLeft = true;
				}
				else if(g <= 12)
				{
					whichAnim = "emoution-4";
					TurnLeft = true;
				}
				else
				{
					whichAnim = "dance";
					TurnRight = true;
				}
			}
		}
		void Explode()
		{
		// Leaves a ragdoll that lasts 10 s, unlike Die, and reports PassedMe instead of rewards.
		GameObject crate = Instantiate(myRagDoll, Tr.position, Tr.rotation) as GameObject;
		Destroy(crate.gameObject,10f);
		Player.SendMessage("PassedMe");
		Destroy(gameObject);
		}
		void Die()
		{
		Dead = true;
		
		Player.SendMessage("PassedMe");
		Health = 0;
		Destroy(gameObject);
		}
		void Respawn() 
		{
		// gotSpoted stays set, so SpotZombie is not sent again after a respawn.
		Dead = false;
		}
		
	}
