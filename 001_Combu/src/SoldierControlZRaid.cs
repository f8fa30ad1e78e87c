/*
 * Enemy behaviour for a side-on level. The enemy idles until a DetectedPlayerNow message arrives.
 * After that, each Update turns it toward the player and acts by its integer type code Bazoca:
 * firing projectiles, sending damage by message, drawing a short beam, chasing through a
 * NavMeshAgent, or sliding left and right. Hits arrive as GotHit messages and add up in Health
 * until the total reaches MyHealth; the enemy then leaves a ragdoll, may drop a pickup and rewards
 * the player. GameOver, Die and Respawn messages switch its state from outside.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class SoldierControlZRaid : MonoBehaviour {
	public GameObject	myRagDoll;
	/// <summary>
	/// Counts damage taken, starting from zero, rather than health left; compare it with MyHealth.
	/// </summary>
	public	int			Health;
	bool				Dead;
	Transform			Tr;
	public Transform	Player;
	Vector3				PlayerPosNoY;
	float				dist;
	float				nextFire;
	public ParticleEmitter	GunShotMuzzle;
	float				fireRate = 3.0f;
	bool				CanShoot;
	public AudioClip	ShotSound;
	public GameObject	bullet;
	Vector3				bullerPos;
	bool				gotSpoted;
	public ParticleEmitter	myWarnning;
	public AudioClip	WarningSound;
	public AudioClip	DieSound;
	/// <summary>
	/// Type code that picks the weapon, range, fire rate, animations and movement used throughout
	/// this class.
	/// </summary>
	public int			Bazoca;
	public GameObject 	MyWeapon;
	public GameObject	ExtraItem01;
	public GameObject	ExtraItem02;
	public GameObject	JetPackFire;
	public Animation	MyAnimation;
	int					g;
	string				whichAnim;
	/// <summary>
	/// Stays 0 for any code not listed in Start, so the check dist &lt; shootrange never passes for
	/// such an enemy.
	/// </summary>
	int					shootrange;
	float				DamageRange;
	public AudioClip	RocketSound;
	public AudioClip	GrenadeSound;
	public int			EarnCoinValue;
	public LineRenderer lineRenderer;
	public float smoothTime = 0.3f;
	Vector3 zapNoise = Vector3.zero;
	float stopTime;
	public int			DamageValue;
	public ParticleEmitter	GunShotMuzzle02;

	float yVelocity = 0.0F;
	float newPosition;
	float movetopos;
	bool TurnLeft;
	bool TurnRight;
	float NewRotation;
	float yVelocity2 = 0.0F;
	/// <summary>
	/// Damage total at which GotHit kills the enemy.
	/// </summary>
	public int MyHealth;
	/// <summary>
	/// GotHit indexes elements 0 to 2, so this array needs at least three entries.
	/// </summary>
	public GameObject[] Pickups;

	/// <summary>
	/// Time before which a type 1 enemy will not switch back to its run animation, so an attack
	/// clip can finish.
	/// </summary>
	float MiniMarineRestTime;
	void Awake () {
		// Needs an object tagged Player in the scene; FindWithTag returns null otherwise and the
		// GetComponent call throws.
		Player	= GameObject.FindWithTag ("Player").GetComponent <Transform>();
	}


	void Start () {
		Tr = transform;

		if(Bazoca == 1)
		{
			// Only type 1 uses an agent; for the other types MyNavMesh stays null, which is why
			// GameOver checks it.
			MyNavMesh = Tr.GetComponent<NavMeshAgent>();
		}
		BulletPos = Tr.position + Vector3.up * 1f;
		
		Health = 0;
		MyAnimation = GetComponent("Animation") as Animation;
		// The integer Range excludes its maximum, so g is 0 to 9: 0-3 gives idle_01 (4 in 10), 4-6
		// idle_02 and 7-9 idle_03.
		g = Random.Range(0, 10);
		if(g <= 3)
		{
			whichAnim = "idle_01";
		}
		else if (g <= 6)
		{
			whichAnim = "idle_02";
		}
		else
		{
			whichAnim = "idle_03";
		}		
		if(Bazoca != 9 && Bazoca != 10 && Bazoca !=1)
		{
			MyAnimation.wrapMode = WrapMode.Loop;
			MyAnimation[whichAnim].speed = 1f;
			MyAnimation.CrossFade(whichAnim);
		}
		else if (Bazoca == 1)
		{
			if(g <= 3)
			{
				whichAnim = "idle-1";
			}
			else if (g <= 6)
			{
				whichAnim = "idle-2";
			}
			else
			{
				whichAnim = "idle-3";
			}		
			MyAnimation.wrapMode = WrapMode.Loop;
			MyAnimation[whichAnim].speed = 1f;
			MyAnimation.CrossFade(whichAnim);
		}
		else
		{
			MyAnimation.wrapMode = WrapMode.Loop;
			MyAnimation["Flying"].speed = 0.2f;
			MyAnimation.CrossFade("Flying");
		}
		// Sets the shooting range per type; types 6, 8, 3, 4, 9 and 10 also get a DamageRange, and
		// the smaller of the two limits applies.
		if(Bazoca == 2)
		{
			shootrange = 16;
		}
		if(Bazoca == 7)
		{
			shootrange = 22;
		}
		if(Bazoca == 5)
		{
			shootrange = 20;
		}
		if(Bazoca == 6)
		{
			shootrange = 8;
			DamageRange = 15f;
		}
		if(Bazoca == 8)
		{
			shootrange = 20;
			DamageRange = 18f;
		}
		if(Bazoca == 3)
		{
			shootrange = 18;
			DamageRange = 20f;
		}
		if(Bazoca == 4)
		{
			shootrange = 20;
			DamageRange = 21f;
		}
		if(Bazoca == 9)
		{
			shootrange = 20;
			DamageRange = 23f;
		}
		if(Bazoca == 10)
		{
			shootrange = 20;
			DamageRange = 24f;
		}
		if(Bazoca == 1)
		{
			shootrange = 5;
		}
		// An integer from 0 to 9; values up to 5 (6 in 10) start the sideways drift of types 9 and
		// 10 toward -3.9, and the rest start it toward 3.9.
		movetopos = Random.Range(0, 10);
		if(movetopos <= 5 )
		{
			movetopos = -3.9f;
		}
		else
		{
			movetopos = 3.9f;	
		}
	}
	NavMeshAgent MyNavMesh;
	bool PlayerCloseBy;	
	bool Jumping;
	void Update () {
		// Nothing but the z pin at the end runs until DetectedPlayerNow sets this flag.
		if(PlayerCloseBy)
		{
			if(Bazoca == 1)
			{
				MyNavMesh.destination = Player.position;
				if (MyNavMesh.isOnOffMeshLink) {
					if (!Jumping)
						Jumping = true;
					else if (Jumping)
						Jumping = false;
				}
			}
				
			// The distance is full 3D, while the look target has its y flattened so the turn is
			// yaw only.
			dist = Vector3.Distance(Player.position, Tr.position);
			PlayerPosNoY = Player.position;
			PlayerPosNoY.y = Tr.position.y;
			if(Bazoca != 9 && Bazoca != 10 && Bazoca !=1)
			{
				Tr.LookAt(PlayerPosNoY);
			}

			
			if(!Dead)
			{

				Vector3 fwd = Player.position - Tr.position;
				// Lowers the aim vector by 2 units so projectiles travel downward toward the
				// player.
				fwd.y -= 2f;
				bullerPos = Tr.position;
				bullerPos += Vector3.up*1.5f;
				// The fire rate is rolled again every frame, and the value current when a shot
				// goes off sets its cooldown; the float ranges include both ends.
				if(Bazoca == 7){
					fireRate = Random.Range(2f, 3.5f);
				}
				if(Bazoca == 2){
					fireRate = Random.Range(4f, 5f);
				}
				if(Bazoca == 5){
					fireRate = Random.Range(3f, 4f);
				}
				if(Bazoca == 6){
					fireRate = Random.Range(3f, 3.5f);
				}
				if(Bazoca == 8){
					fireRate = Random.Range(2f, 3f);
				}
				if(Bazoca == 3){
					fireRate = Random.Range(4f, 4.5f);
				}
				if(Bazoca == 4){
					fireRate = Random.Range(3f, 4.5f);
				}
				if(Bazoca == 9){
					fireRate = Random.Range(2f, 2.5f);
				}
				if(Bazoca == 10){
					fireRate = Random.Range(1f, 2f);
				}
				if(Bazoca == 1){
					// Integer overload, so this yields 4 or 5.
					fireRate = Random.Range(4, 6);
				}
				
				
				// CanShoot is false on the first detected frame and only set true further down, so
				// the earliest shot comes one frame later.
				if(CanShoot)
				{
					MyAnimation.wrapMode = WrapMode.Once;
					if(Bazoca == 7){
						// nextFire starts at 0, so the first shot goes off as soon as the player
						// is within range.
						if(Time.time > nextFire && dist < shootrange)
						{
							nextFire = Time.time + fireRate;
							// Moves the spawn point along world -z, not the enemy's own back.
							bullerPos -= Vector3.forward*1.5f;
							MyAnimation["shot_rocket _launcher"].speed = 1f;	
							MyAnimation.CrossFade("shot_rocket _launcher");
							GetComponent<AudioSource>().PlayOneShot(RocketSound);
							GunShotMuzzle.Emit();
							Instantiate( bullet, bullerPos, Quaternion.LookRotation(fwd));		
						}
					}
					if(Bazoca == 2)
					{
						if(Time.time > nextFire && dist < shootrange)
						{
							nextFire = Time.time + fireRate;
							MyAnimation["shot_shotgun"].speed = 2f;	
							MyAnimation.CrossFade("shot_shotgun");
							GetComponent<AudioSource>().PlayOneShot(ShotSound);
							GunShotMuzzle.Emit();
							Instantiate( bullet, bullerPos, Quaternion.LookRotation(fwd));
							// Shotgun damage is sent straight to the player, whatever the spawned
							// projectile does.
							Player.gameObject.SendMessage("GotHit", DamageValue);
						}	
					}
					if(Bazoca == 5){
						
						if(Time.time > nextFire && dist < shootrange)
						{
							nextFire = Time.time + fireRate;
							bullerPos -= Vector3.forward*1.5f;
							MyAnimation["shot_grenade_launcher"].speed = 3f;	
							MyAnimation.CrossFade("shot_grenade_launcher");
							GetComponent<AudioSource>().PlayOneShot(GrenadeSound);
							GunShotMuzzle.Emit();
							Instantiate( bullet, bullerPos, Quaternion.LookRotation(fwd));		
						}
					}
					if(Bazoca == 2)
					{
						if(Time.time > nextFire && dist < shootrange)
						{
							nextFire = Time.time + fireRate;
							Player.gameObject.SendMessage("GotHit", DamageValue);
						}
					}
					if(Bazoca == 6 )
					{
						// Both limits must hold; with type 6 (shootrange 8, DamageRange 15) the
						// player has to be under 8 units away. This branch only plays the
						// animation.
						if(dist < DamageRange && Time.time > nextFire && dist < shootrange)
						{
							nextFire = Time.time + fireRate;
							MyAnimation["shot_flamethrower"].speed = 1f;	
							MyAnimation.CrossFade("shot_flamethrower");
						}
					}
					if(Bazoca == 8 )
					{
						if(dist < DamageRange && Time.time > nextFire && dist < shootrange)
						{
							nextFire = Time.time + fireRate;
							// Turns the beam on for 0.2 s; zapNoise shifts its far end by up to
							// 0.5 in x and z, and the drawing happens in the type 8 block below.
							lineRenderer.enabled = true;
							stopTime = Time.time + 0.2f;
							zapNoise = new Vector3(Random.Range(-1.0f, 1.0f), 0, Random.Range(-1.0f, 1.0f)) * 0.5f;
							MyAnimation["shot_Energy_weapon"].speed = 1f;	
							MyAnimation.CrossFade("shot_Energy_weapon");
							GetComponent<AudioSource>().PlayOneShot(ShotSound);
						}
					}
					if(Bazoca == 3 )
					{
						if(dist < DamageRange && Time.time > nextFire && dist < shootrange)
						{
							nextFire = Time.time + fireRate;
							MyAnimation["shot_rifle"].speed = 3f;
							MyAnimation.CrossFade("shot_rifle");
							GetComponent<AudioSource>().PlayOneShot(ShotSound);
							GunShotMuzzle.Emit();
							Instantiate( bullet, bullerPos, Quaternion.LookRotation(fwd));
						}
					}
					if(Bazoca == 4 )
					{
						if(dist < DamageRange && Time.time > nextFire && dist < shootrange)
						{
							nextFire = Time.time + fireRate;
							MyAnimation["shot_sniper"].speed = 3f;
							MyAnimation.CrossFade("shot_sniper");
							GetComponent<AudioSource>().PlayOneShot(ShotSound);
							GunShotMuzzle.Emit();
							Instantiate( bullet, bullerPos, Quaternion.LookRotation(fwd));
						}
					}
					if(Bazoca == 9 )
					{
						if(dist < DamageRange && dist > 0f && Time.time > nextFire && dist < shootrange)
						{
							nextFire = Time.time + fireRate;
							GetComponent<AudioSource>().PlayOneShot(ShotSound);
							GunShotMuzzle.Emit();
							Instantiate( bullet, bullerPos, Quaternion.LookRotation(fwd));
						}
					}
					if(Bazoca == 10 )
					{
						if(dist < DamageRange && dist > 0f && Time.time > nextFire && dist < shootrange)
						{
							nextFire = Time.time + fireRate;
							GetComponent<AudioSource>().PlayOneShot(ShotSound);
							GunShotMuzzle.Emit();
							GunShotMuzzle02.Emit();
							Instantiate( bullet, bullerPos, Quaternion.LookRotation(fwd));
						}
					}
					if(Bazoca == 1)
					{
					
						// A type 1 enemy attacks only within the agent's stopping distance: under
						// 3 units it kicks through Shoot's raycast, and further out it fires a
						// projectile.
						if(dist <= MyNavMesh.stoppingDistance )
						{
							if(Time.time > nextFire) 
							{
								// Uses the 4 or 5 s value rolled earlier this frame.
								nextFire = Time.time + fireRate ;
								fireRate = Random.Range(2, 3);
								if(dist<3f)
								{
									MyAnimation.wrapMode = WrapMode.Once;
									whichAnim = "action1_kick";
									
									MyAnimation[whichAnim].speed = 1f;
									MyAnimation.Play(whichAnim);
									MiniMarineRestTime = Time.time + 1f;
									Shoot(DamageValue);	
								}
								else
								{
									MyAnimation.wrapMode = WrapMode.Once;
									whichAnim = "shoot_stand";
									Instantiate(bullet, bullerPos,Quaternion.LookRotation(fwd));
									GunShotMuzzle.Emit();
									GetComponent<AudioSource>().PlayOneShot(ShotSound);
									MyAnimation[whichAnim].speed = 1f;
									MyAnimation.Play(whichAnim);
									MiniMarineRestTime = Time.time + 1f;
								}
							}
						}
						else if(!Dead)
						{
							// Out of range, it switches to the run animation once the attack rest
							// period set above has passed.
							if(Time.time > MiniMarineRestTime)
							{
								MyAnimation.wrapMode = WrapMode.Loop;
								MyAnimation["run"].speed = 1f;
								MyAnimation.CrossFade("run");
							}
							fireRate = 0f;
						}
					}
					
				}
				
				CanShoot = true;
				
				if(Bazoca == 9 || Bazoca == 10)
				{
					MyAnimation.wrapMode = WrapMode.Loop;
					MyAnimation["Flying"].speed = 0.2f;
					MyAnimation.CrossFade("Flying");
					// Types 9 and 10 sway between x = -3.9 and 3.9; the target flips at ±3.8, so
					// SmoothDamp never has to reach the exact end value. yVelocity carries
					// SmoothDamp's speed over from frame to frame.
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

				if(Bazoca == 8)
				{
					// Redraws the beam from the renderer to the player plus noise each frame until
					// stopTime, scrolling the texture for flicker.
					if(Time.time < stopTime)
					{
						lineRenderer.SetPosition(0, lineRenderer.transform.position);
						lineRenderer.SetPosition(1, Player.position  + zapNoise);
						lineRenderer.sharedMaterial.mainTextureOffset = new Vector2(Random.value, 0);
					} else {
						lineRenderer.enabled = false;
					}
				}
			}
		}
		// Pins z to 0 every frame, even before detection, which keeps the enemy on the play plane.
		Tr.position = new Vector3(Tr.position.x, Tr.position.y, 0);
	}

	IEnumerator WaitForSecond()
	{	
		yield return new WaitForSeconds(1);
	}

	Vector3		BulletPos;
	RaycastHit	hitInfo;

	
	/// <summary>
	/// Melee hit: casts a 10-unit ray forward from 1 unit above the feet and sends GotHit only if
	/// the first collider hit is tagged Player and active. DrawRay is visible only in the editor.
	/// </summary>
	void Shoot (int val)
	{
		BulletPos = Tr.position + Vector3.up*1f;
		if(Physics.Raycast(BulletPos, Tr.forward, out hitInfo, 10f ) )
		{
			Vector3 forward = Tr.TransformDirection (Vector3.forward) * 40;
			Debug.DrawRay( BulletPos, forward, Color.red);				

			if(hitInfo.collider.gameObject.tag == "Player"  &&  hitInfo.collider.gameObject.active )
			{
				hitInfo.collider.gameObject.SendMessage("GotHit", val);			
			}
		}
	}
	
	void GotHit (int val)
	{
		// For example, with MyHealth 100 and hits of 40, Health goes 40, 80, 120, and the enemy
		// dies on the third hit.
		Health += val;
		// The Dead check stops a second kill from dropping another ragdoll or paying the reward
		// twice.
		if(Health >= MyHealth && !Dead )
		{		
			Dead = true;

			GameObject Dolls = Instantiate(myRagDoll, Tr.position, Tr.rotation) as GameObject;
			// random is 0 to 9: 0-5 drops nothing, 6-7 drops Pickups[0], 8 drops Pickups[1] and 9
			// drops Pickups[2], all spawned one unit above the enemy.
			int random = Random.Range(0, 10);
			Vector3 PickPos = Tr.position;
			PickPos.y ++;
			if(random > 5)
			{
				if(random < 8)
				{
					Instantiate(Pickups[0], PickPos, Pickups[0].transform.rotation);
				}
				else if(random < 9)
				{
					Instantiate(Pickups[1], PickPos, Pickups[0].transform.rotation);
				}
				else
				{
					Instantiate(Pickups[2], PickPos, Pickups[0].transform.rotation);
				}
			}
			
			Health = 0;
			AudioSource.PlayClipAtPoint(DieSound, Tr.position, GetComponent<AudioSource>().volume);
			Player.SendMessage("CoinCollect", EarnCoinValue);
			Player.SendMessage("Kills");
			Destroy(Dolls.gameObject, 10f);
			// Deactivates at once so no more Updates or hits happen, then destroys after 1 s; the
			// ragdoll is removed after 10 s.
			gameObject.SetActive(false);
			Destroy(gameObject, 1f);
		}
		
	}
	
	void GameOver ()
	{
		// Setting Dead stops the attack logic, but facing and the z pin in Update still run.
		Dead = true;
		if(MyNavMesh != null)
		{
			MyNavMesh.Stop();
		}
		// g is 0 to 14: for standard types 0-5 gives idle_01, 6-10 idle_02 and 11-14 idle_03; type
		// 1 picks from four emotion clips or dance (13-14).
		g = Random.Range(0, 15);
		if(g <= 5)
		{
			whichAnim = "idle_01";
		}
		else if (g <= 10)
		{
			whichAnim = "idle_02";
		}
		else
		{
			whichAnim = "idle_03";
		}		
		if(Bazoca != 9 && Bazoca != 10 && Bazoca !=1)
		{
			MyAnimation.wrapMode = WrapMode.Loop;
			MyAnimation[whichAnim].speed = 1f;
			MyAnimation.CrossFade(whichAnim);
		}
		else if (Bazoca == 1)
		{
			if(g <= 3)
			{
				whichAnim = "emoution-1";
				TurnLeft = true;
			}
			else if (g <= 6)
			{
				whichAnim = "emoution-2";
				TurnLeft = true;
			}
			else if (g <= 9)
			{
				whichAnim = "emoution-3";
				TurnLeft = true;
			}
			else if (g <= 12)
			{
				whichAnim = "emoution-4";
				TurnLeft = true;
			}
			else
			{
				whichAnim = "dance";
				TurnRight = true;
			}		

			MyAnimation.wrapMode = WrapMode.Loop;
			MyAnimation[whichAnim].speed = 0.5f;
			MyAnimation.CrossFade(whichAnim);
			
		}
		else
		{
			MyAnimation.wrapMode = WrapMode.Loop;
			MyAnimation["Flying"].speed = 0.2f;
			MyAnimation.CrossFade("Flying");
		}
	}
	
	void DetectedPlayerNow ()
	{
		// Does nothing while already engaged; gotSpoted further limits the warning effect, the
		// SpotZombie message and the retag to once until Respawn clears it.
		if(PlayerCloseBy == false)
		{
			PlayerCloseBy = true;
			if(Bazoca == 1)
			{
				MyNavMesh.destination = Player.position;
			}
			if(gotSpoted == false)
			{
				gotSpoted = true;
				Player.gameObject.SendMessage("SpotZombie");
				myWarnning.emit = true;
				Tr.gameObject.tag = "Zombie";
				GetComponent<AudioSource>().PlayOneShot(WarningSound);
			}
		}
	}

	/// <summary>
	/// Removes the enemy without a ragdoll, loot or reward, tells the player PassedMe, and only
	/// deactivates the object rather than destroying it.
	/// </summary>
	void Die ()
	{
		Dead = true;
		Player.SendMessage("PassedMe");
		Health = 0;
		gameObject.SetActive(false);
	}

	void Respawn ()
	{
		// Clears only the detection and death flags; it does not reactivate the object or reset
		// cooldowns, CanShoot or the Zombie tag.
		PlayerCloseBy = false;
		Dead = false;
		gotSpoted = false;
	}

}
