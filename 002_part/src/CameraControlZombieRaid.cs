/*
 * Runs a player character that fires eight kinds of weapon, takes damage, reacts to trigger
 * volumes by their layer, and reports nearly every event to the GameContrl object through
 * SendMessage. TriggerShoot picks a path by Weapon. The machine gun and the flame only open a
 * timed window, and Update then fires them every frame while it lasts. The other weapons fire once
 * and share the stopTime cooldown. Hits are found with raycasts or a capsule cast and passed on as
 * GotHit-style messages. SpotedZombieCount tracks spotted enemies and calls ResetMe when it falls
 * to zero. GotHit's death path, EngineerDied and the EndMission methods set Dead, which stops
 * Update, TriggerShoot and the lane moves, and they broadcast GameOver to objects tagged Barrel or
 * Zombie.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Public fields are filled in the inspector. Awake needs MyCamera. Start needs Shield, at least
/// two GunShotMuzzle entries, and an AudioSource and a CharacterController on this object.
/// </summary>
[System.Serializable]
public class CameraControlZombieRaid : MonoBehaviour
{
	/// <summary>
	/// Filled by the machine-gun raycasts in Update and returned by GetHitInfo, so it keeps the
	/// last value those casts wrote.
	/// </summary>
	private RaycastHit hitInfo;
	public AudioClip ShootingSound;
	public GameObject bullet;
	public GameObject Blood;
	public GameObject GameContrl;
	public ParticleEmitter[] GunShotMuzzle;
	public float speed = 0f;
	/// <summary>
	/// Start overwrites the inspector value with 20, or with 2 in Scene10. IncreaseHleath and
	/// GotHit change it afterwards.
	/// </summary>
	public float Health = 0f;
	private bool Dead = false;
	public AudioClip hitSound;
	public AudioClip DieSound;
	private float fireRate = .25f;
	private float nextFire;
	private bool LeftStep = false;
	/// <summary>
	/// SpotZombie adds 1 and SpotVehicle adds 16. Vehicle-part hits, PassedMe and CoinCollect
	/// subtract 1 only while it is at least 1, so the count never goes negative. Every path that
	/// checks it calls ResetMe once it is 0 or less.
	/// </summary>
	private int SpotedZombieCount = 0;
	private bool SpotedZombies = false;
	public float smoothTime = 0.3f;
	private float yVelocity = 0.0F;
	private float newPosition;
	private Transform mytr;
	private Transform tr;
	public Camera MyCamera;
	public AudioClip CameraZoominSound;
	public AudioClip CameraZoomoutSound;
	public Animator MyAnimation;
	private bool Ducking = false;
	private Vector3 RayPos;
	private Vector3 RayPos2;
	private Vector3 RayPos3;
	public GameObject Shield;
	public ParticleEmitter Sparks;
	public AudioClip ShootingSoundBazoca;
	public GameObject Bazoca;
	/// <summary>
	/// Values 1 to 4 go through Shoot, 5 through ShootGrenade, 6 through ShootFlame, 7 through
	/// ShootBazoca and 8 through ShootEnergy. Any other value makes TriggerShoot fire nothing.
	/// </summary>
	public int Weapon = 0;
	public GameObject[] Weapons;
	public Animation RobotAnim;
	/// <summary>
	/// Holds one of "DashingLeft", "Middle" or "DashingRight". Only MoveLeft and MoveRight change
	/// it, and they step it one position at a time.
	/// </summary>
	private string robotanimstate;
	private float fireRate2 = 1.8f;
	/// <summary>
	/// Cooldown end time shared by the machine gun and the flame. Firing one therefore also blocks
	/// the other until it expires.
	/// </summary>
	private float nextFire2 = 0;
	/// <summary>
	/// True for the length of a machine-gun burst. Each frame it is set, Update spawns a bullet,
	/// emits the muzzle effects and casts the hit rays.
	/// </summary>
	private bool shooting = false;
	private Vector3 BullerPos;
	private bool Dashing = false;
	public GameObject Explode;
	public GameObject Explode2;
	/// <summary>
	/// While set, GotHit applies no damage. Update clears it once Time.time passes ShieldTimer.
	/// </summary>
	private bool ShieldOn = false;
	public AudioClip PickupSound;
	public AudioClip MoveSound;
	private Transform MuzPos01;
	private Transform MuzPos02;
	public AudioClip riflegunsnd;
	public AudioClip shotgunsnd;
	public AudioClip snipersnd;
	public AudioClip grenadesnd;
	public AudioClip energyweaponsnd;
	public AudioClip flamegunsnd;
	public GameObject Grenade;
	private CharacterController charCtrl ;
	private RaycastHit[] hits ;
	private Vector3 p1;
	private Vector3 p2;
	/// <summary>
	/// WeaponDamage and WeaponRange keep whatever the last fired weapon set. ShootCapsule and
	/// ShootEnergy read them, so they must be assigned before those run.
	/// </summary>
	private int WeaponDamage;
	private float WeaponRadius;
	public ParticleEmitter MuzzleGrenade;
	public ParticleEmitter MuzzleRifle;
	public ParticleEmitter MuzzleRocket;
	public ParticleEmitter MuzzleShotGun;
	public ParticleEmitter MuzzleSniper;
	public GameObject Flame;
	private bool FlameOn = false;
	private float WeaponRange;
	public LineRenderer lineRenderer;
	private Vector3 zapNoise = Vector3.zero;
	/// <summary>
	/// One cooldown shared by the rifle, shotgun, sniper, grenade, rocket and energy weapons. For
	/// example, a rifle shot at t=10 with RifleRate 2.2 blocks a grenade until t is past 12.2.
	/// </summary>
	private float stopTime = 0;
	private int WhichDieSound;
	private float MachineGunRate;
	private float RifleRate;
	private float ShotGunRate;
	private float SniperRate;
	private float GrenadeRate;
	private float FlameRate;
	private float RocketRate;
	private float EnergyRate;
	public ParticleSystem  MyBlood ;
	/// <summary>
	/// Time at which ShieldOn lapses. The shield pickup sets it 10 s ahead and the layer-4 trigger
	/// sets it 300 s ahead.
	/// </summary>
	private float ShieldTimer = 0;
	private bool StickPessed;
	public AudioClip ChangeWeaponSound;
	public AudioClip MissionAccomplished;
	private bool OnLadder;
	public Renderer MyRenderer;
	/// <summary>
	/// Key counts are raised by the layer-26 and layer-27 pickups and spent by UseGreenKey and
	/// UseBlueKey. The new count is reported to GameContrl each time.
	/// </summary>
	private int HaveKeyGreen = 0;
	private int HaveKeyBlue = 0;
	/// <summary>
	/// Assigned only in the door branch of OnTriggerEnter, and only when at least one key is held.
	/// UseGreenKey and UseBlueKey send their messages to this object, so they rely on a door having
	/// been entered first.
	/// </summary>
	private GameObject CurrentDoor;
	public AudioClip ShieldPickupSound;
	private AudioSource MyAudio;
	public AudioClip PickupHealthSound;
	public AudioClip BuggySound;
	public GameObject JetPackGO;
	public GameObject GunGO;
	public GameObject MyBoggyToReplace;
	public AudioClip HeliSound;
	public GameObject Generator;
	public GameObject Stars;
	public GameObject Stars2;
	public GameObject MotherSpaceShip;
	/// <summary>
	/// Contact damage from OnControllerColliderHit waits until Time.time passes this value, which
	/// allows at most one such hit every 3 s.
	/// </summary>
	private float hittingEnemyTimer;
	public GameObject MySmoke;
	/// <summary>
	/// Set in Start for Scene06, Scene09, Scene10 and Scene15. On these levels, touching an enemy
	/// also sends it 100 damage.
	/// </summary>
	private bool SpaceShipLevel;
	public GameObject JetPackFire;
	public GameObject CurHelmetGO;
	/// <summary>
	/// Caches both transforms here so Start and every later frame can use mytr. Unity runs Awake
	/// before Start.
	/// </summary>
	public virtual void  Awake (){
		mytr = transform;
		tr = MyCamera.gameObject.transform;
	}
	/// <summary>
	/// Shared by the layer-24 branches of OnTriggerEnter and OnTriggerStay. Entering and staying in
	/// the same volume therefore deal 3 damage at most once every 0.5 s.
	/// </summary>
	private float DamageObjectTimer;
	/// <summary>
	/// Resets the per-run state, picks weapon 1, caches the muzzle transforms and controller, and
	/// loads the weapon cooldowns.
	/// </summary>
	public virtual void  Start (){
		Health = 20;
		Dead = false;
		LeftStep = true;
		Shield.SetActive(false);
		MyAudio = mytr.GetComponent<AudioSource>();
		Weapon = 1;
		Dashing = false;
		robotanimstate = "Middle";
		ShieldOn = false;
		MuzPos01 = GunShotMuzzle[0].gameObject.transform;
		MuzPos02 = GunShotMuzzle[1].gameObject.transform;
		charCtrl = (CharacterController) GetComponent(typeof(CharacterController));
		// Each rate is a cooldown in seconds. A saved PlayerPrefs value replaces the default, so
		// with no "RifleRate" key the rifle waits 2.2 s between shots.
		if (PlayerPrefs.HasKey("MachineGunRate") == true)
			MachineGunRate = PlayerPrefs.GetFloat("MachineGunRate");
		else
			MachineGunRate = 2.5f;
		if (PlayerPrefs.HasKey("RifleRate") == true)
			RifleRate = PlayerPrefs.GetFloat("RifleRate");
		else
			RifleRate = 2.2f;
		if (PlayerPrefs.HasKey("ShotGunRate") == true)
			ShotGunRate = PlayerPrefs.GetFloat("ShotGunRate");
		else
			ShotGunRate = 2.0f;	
		if (PlayerPrefs.HasKey("SniperRate") == true)
			SniperRate = PlayerPrefs.GetFloat("SniperRate");
		else
			SniperRate = 1.8f;
		if (PlayerPrefs.HasKey("GrenadeRate") == true)
			GrenadeRate = PlayerPrefs.GetFloat("GrenadeRate");
		else
			GrenadeRate = 2.0f;
		if (PlayerPrefs.HasKey("FlameRate") == true)
			FlameRate = PlayerPrefs.GetFloat("FlameRate");
		else
			FlameRate = 1.4f;
		if (PlayerPrefs.HasKey("RocketRate") == true)
			RocketRate = PlayerPrefs.GetFloat("RocketRate");
		else
			RocketRate = 2.0f;
		if (PlayerPrefs.HasKey("EnergyRate")  == true)
			EnergyRate = PlayerPrefs.GetFloat("EnergyRate");
		else
			EnergyRate = 2.5f;
		// In Scene08 the player starts with one blue key already held.
		if (Application.loadedLevelName == "Scene08")
			HaveKeyBlue++;
		if (Application.loadedLevelName == "Scene06" || Application.loadedLevelName == "Scene09" || Application.loadedLevelName == "Scene10" || Application.loadedLevelName == "Scene15")
			SpaceShipLevel = true;
		// Scene10 starts at 2 health, so a single 3-damage contact brings Health to -1 and
		// triggers the death path in GotHit.
		if (Application.loadedLevelName == "Scene10")
			Health = 2;
	}
	
	/// <summary>
	/// While StickPessed is set, every fire method skips its aiming-pose crossfade.
	/// </summary>
	public virtual void StickPressed (){
		StickPessed = true;
	}
	
	public virtual void StickNotPressed (){
		StickPessed = false;
	}
	
	public virtual void SetCurHelmet (GameObject val  ){
		CurHelmetGO = val;
	}
	
	/// <summary>
	/// A false val does nothing. ShootFlame only sets FlameOn, and the flame's capsule casts run
	/// later from Update and read WeaponDamage and WeaponRange. That is why setting those values
	/// after the call still affects the flame's hits.
	/// </summary>
	public virtual void TriggerShoot ( bool val   ){
		if (!Dead)
		{
			if (val)
			{
				if (Weapon == 1 || Weapon == 2 || Weapon == 3 || Weapon == 4)
				{
					if (Weapon == 1)
						WeaponDamage = 1;
					Shoot ();
				}
				else if (Weapon == 5)
					ShootGrenade ();
				else if (Weapon == 6)
				{
					ShootFlame ();
					WeaponDamage = 9;
					WeaponRadius = 2.5f;
					WeaponRange = 15;
				}
				else if (Weapon == 7)
					ShootBazoca ();
				else if (Weapon == 8)
				{
					// Set before starting the coroutine because ShootEnergy reads WeaponDamage
					// synchronously, before its first yield.
					WeaponDamage = 10;				
					StartCoroutine (ShootEnergy ());
				}
			}
		}
	}
	
	/// <summary>
	/// Spawns the Bazoca prefab at MuzzleGrenade's position with the player's rotation, while
	/// MuzzleRocket only emits the flash. It obeys the shared stopTime cooldown with RocketRate.
	/// </summary>
	public virtual void ShootBazoca (){
		if (Time.time > stopTime)
		{
			stopTime = Time.time + RocketRate;
			MyAudio.PlayOneShot(ShootingSoundBazoca);
			BullerPos = MuzzleGrenade.transform.position;
			Instantiate(Bazoca, BullerPos, mytr.rotation );
			MuzzleRocket.Emit();
			if (!StickPessed)
			{
				RobotAnim.wrapMode = WrapMode.Once;
				// With speed 0 the clip is held instead of played, so the crossfade blends into a
				// static aiming pose. The same three lines recur in every fire method.
				RobotAnim["standWalkAiming"].speed = 0;
				RobotAnim.CrossFade("standWalkAiming");
			}
		}		
	}
	
	public virtual void ShootGrenade (){
		if (Time.time > stopTime)
		{
			stopTime = Time.time + GrenadeRate;
			MyAudio.PlayOneShot(grenadesnd);
			BullerPos = MuzzleGrenade.transform.position;
			Instantiate(Grenade, BullerPos, mytr.rotation );
			MuzzleGrenade.Emit();
			if (!StickPessed)
			{
				RobotAnim.wrapMode = WrapMode.Once;
				RobotAnim["standWalkAiming"].speed = 0;
				RobotAnim.CrossFade("standWalkAiming");
			}
		}
	}
	
	/// <summary>
	/// Turns the flame on for part of the cooldown. Update switches it off once Time.time + 1
	/// exceeds nextFire2, so with the default FlameRate of 1.4 the flame stays active for about 0.4
	/// s and casts a capsule every frame in that time.
	/// </summary>
	public virtual void ShootFlame (){
		if (Time.time > nextFire2)
		{
			nextFire2 = Time.time + FlameRate;
			MyAudio.PlayOneShot(flamegunsnd);
			FlameOn = true;
			Flame.SetActive(true);
			if (!StickPessed)
			{
				RobotAnim.wrapMode = WrapMode.Once;
				RobotAnim["standWalkAiming"].speed = 0;
				RobotAnim.CrossFade("standWalkAiming");
			}
		}
	}
	
	/// <summary>
	/// Targets objects tagged Heli, and falls back to Zombie only when no Heli exists. With no
	/// target at all, the cooldown is not started and nothing is damaged, but the aiming pose still
	/// plays and the beam is disabled after 0.2 s.
	/// </summary>
	public virtual IEnumerator ShootEnergy (){
		if (Time.time > stopTime)
		{
			GameObject[] gos = null;
			gos = GameObject.FindGameObjectsWithTag("Heli");
			if (gos.Length < 1)
				gos = GameObject.FindGameObjectsWithTag("Zombie");
			GameObject closest = null;		
			float distance = Mathf.Infinity;
			Vector3 position = mytr.position;		
			if (gos.Length > 0)	
			{
				MyAudio.PlayOneShot(energyweaponsnd);
				foreach (GameObject go  in gos )
				{
					Vector3 diff = go.transform.position - position;
					// Comparing squared distances gives the same nearest object as real distances
					// without taking a square root.
					float curDistance = diff.sqrMagnitude;
	
					if (curDistance < distance)
					{
						closest = go;
						distance = curDistance;
					}
				}
				lineRenderer.enabled = true;			
				stopTime = Time.time + EnergyRate;
				// Offsets the beam end by up to 0.5 units in x and z, and the random texture
				// offset on the next lines changes the beam's look each shot.
				zapNoise  = new Vector3(Random.Range(-1.0f, 1.0f), 0, Random.Range(-1.0f, 1.0f)) * 0.5f; 
	            lineRenderer.SetPosition(0, lineRenderer.transform.position);
	            lineRenderer.SetPosition(1, closest.transform.position + zapNoise); 
	                    lineRenderer.sharedMaterial.mainTextureOffset = new Vector2(Random.value,0); 
	            closest.SendMessage("GotHit" ,WeaponDamage , SendMessageOptions.DontRequireReceiver);
				Instantiate(Blood, closest.transform.position, Blood.transform.rotation );
			}
			if (!StickPessed)
			{
				RobotAnim.wrapMode = WrapMode.Once;
				RobotAnim["standWalkAiming"].speed = 0;
				RobotAnim.CrossFade("standWalkAiming");
			}
			// The beam stays visible for 0.2 s and is then hidden. The coroutine keeps running
			// even if another shot starts in the meantime.
			yield return new WaitForSeconds(.2f);
			lineRenderer.enabled = false;
		}	
	}
	
	/// <summary>
	/// Weapon 1 only opens a burst window that Update fires. Weapons 2 to 4 set their damage and
	/// range, play their effects and cast one capsule, all gated by stopTime.
	/// </summary>
	public virtual void Shoot (){
		// The machine gun fires from Update while shooting is set, a burst until nextFire2 - 0.3.
		if (Weapon == 1 && Time.time > nextFire2)
		{
			// For example, triggering at t=5 with the default 2.5 s gives nextFire2 = 7.5. Update
			// fires until about t=7.2, and the next burst can start after t=7.5.
			nextFire2 = Time.time + MachineGunRate;
			shooting = true;
		}
		if (Weapon == 2 || Weapon == 3 || Weapon == 4)
		{
			if (Time.time > stopTime)
			{
				if (Weapon == 2)
				{
					stopTime = Time.time +  RifleRate;
					WeaponDamage = 2;
					WeaponRadius = 0.8f;
					MyAudio.PlayOneShot(riflegunsnd);
					MuzzleRifle.Emit();
					WeaponRange = 25;
				}
				else if (Weapon == 3)
				{
					stopTime = Time.time + ShotGunRate;
					WeaponDamage = 3;
					WeaponRadius = 1.8f;
					MyAudio.PlayOneShot(shotgunsnd);
					MuzzleShotGun.Emit();
					WeaponRange = 27;
				}
				else if (Weapon == 4)
				{
					stopTime = Time.time + SniperRate;
					WeaponDamage = 4;
					WeaponRadius = 1.8f;
					MyAudio.PlayOneShot(snipersnd);
					MuzzleSniper.Emit();
					WeaponRange = 30;
				}
				// Called only after stopTime was advanced, so at most one capsule cast per
				// cooldown for these weapons.
				ShootCapsule();			
			}
		}
	}
	
	/// <summary>
	/// Sweeps the character controller's own capsule forward by WeaponRange and processes every hit
	/// along the path, so one shot can damage several objects. The flame calls it every frame from
	/// Update.
	/// </summary>
	public virtual void ShootCapsule (){
		if (Weapon == 2)
		{
			if (!StickPessed)
			{
				RobotAnim.wrapMode = WrapMode.Once;
				RobotAnim["standWalkAiming"].speed = 0;
				RobotAnim.CrossFade("standWalkAiming");
			}		
		}
		else if (Weapon == 3)
		{
			if (!StickPessed)
			{
				RobotAnim.wrapMode = WrapMode.Once;
				RobotAnim["standWalkAiming"].speed = 0;
				RobotAnim.CrossFade("standWalkAiming");
			}		
		}
		else if (Weapon == 4)
		{
			if (!StickPessed)
			{
				RobotAnim.wrapMode = WrapMode.Once;
				RobotAnim["standWalkAiming"].speed = 0;
				RobotAnim.CrossFade("standWalkAiming");
			}		
		}
		
		
		
		// p1 is the controller's bottom and p2 its top. With center (0,1,0), height 2 and position
		// (3,0,0), p1 is (3,0,0) and p2 is (3,2,0).
		p1 = mytr.position +  charCtrl.center +  Vector3.up * (- charCtrl.height * 0.5f );
		p2 = p1 + Vector3.up * charCtrl.height;

		hits = Physics.CapsuleCastAll (p1, p2, charCtrl.radius, mytr.forward, WeaponRange);
		
		for( int i = 0; i < hits.Length; i++)
		{
			RaycastHit hit = hits[i];
			// Pushes non-kinematic bodies with a unit impulse pointing away from the player,
			// applied at the player's position.
			if (hits[i].collider.gameObject.GetComponent<Rigidbody>() && !hits[i].collider.gameObject.GetComponent<Rigidbody>().isKinematic)
			{		
				Vector3 pushDir = hits[i].collider.gameObject.transform.position - mytr.position;
				hits[i].collider.gameObject.GetComponent<Rigidbody>().AddForceAtPosition(pushDir.normalized,mytr.position,ForceMode.Impulse);
			}
			
			// Zombie and Heli hits do not lower SpotedZombieCount. They only call ResetMe if the
			// count is already 0.
			if (hits[i].collider.gameObject.tag == "Zombie" && hits[i].collider.gameObject.active == true)
			{
				print ("Hitting zombie - Zombie Count is now " + SpotedZombieCount);
				hits[i].collider.gameObject.SendMessage("GotHit" ,WeaponDamage , SendMessageOptions.DontRequireReceiver);
				Instantiate(Blood, hit.point, Blood.transform.rotation );
				if (SpotedZombieCount <= 0)
					ResetMe();			
			}		
			else if (hits[i].collider.gameObject.tag == "Heli" && hits[i].collider.gameObject.active == true)
			{
				print ("Hitting Heli - Heli Count is now " + SpotedZombieCount);
				hits[i].collider.gameObject.SendMessage("GotHit" ,WeaponDamage , SendMessageOptions.DontRequireReceiver);
				Sparks.gameObject.transform.position = hit.point;	
				Sparks.Emit();
				if (SpotedZombieCount <= 0)
					ResetMe();				
			}		
			else if ((hits[i].collider.gameObject.tag == "HitRight1" && hits[i].collider.gameObject.active == true )
			|| (hits[i].collider.gameObject.tag == "HitRight2" && hits[i].collider.gameObject.active == true )
			|| (hits[i].collider.gameObject.tag == "HitLeft1" && hits[i].collider.gameObject.active == true )
			|| (hits[i].collider.gameObject.tag == "HitLeft2" && hits[i].collider.gameObject.active == true ))
			{
				print ("Hitting Vehicle - Zombie Count is now " + SpotedZombieCount);
	
				if (hits[i].collider.gameObject.tag == "HitRight1")
					hits[i].collider.gameObject.transform.parent.gameObject.SendMessage("GotHitRight1" ,WeaponDamage , SendMessageOptions.DontRequireReceiver);
				else if (hits[i].collider.gameObject.tag == "HitRight2")
					hits[i].collider.gameObject.transform.parent.gameObject.SendMessage("GotHitRight2" ,WeaponDamage , SendMessageOptions.DontRequireReceiver);
				else if (hits[i].collider.gameObject.tag == "HitLeft1")
					hits[i].collider.gameObject.transform.parent.gameObject.SendMessage("GotHitLeft1" ,WeaponDamage , SendMessageOptions.DontRequireReceiver);
				else if (hits[i].collider.gameObject.tag == "HitLeft2")
					hits[i].collider.gameObject.transform.parent.gameObject.SendMessage("GotHitLeft2" ,WeaponDamage , SendMessageOptions.DontRequireReceiver);
				Sparks.gameObject.transform.position = hit.point;	
				Sparks.Emit();
				GameContrl.SendMessage("CoinCollect" ,1 , SendMessageOptions.DontRequireReceiver);	
				GameContrl.SendMessage("ZombieCount" ,-1 , SendMessageOptions.DontRequireReceiver);	
				if (SpotedZombieCount >= 1)
					SpotedZombieCount--;
				if (SpotedZombieCount <= 0)
					ResetMe();		
			}
			else if (hits[i].collider.gameObject.tag == "Barrel" && hits[i].collider.gameObject.active == true)
			{
				print ("Hitting Heli - Heli Count is now " + SpotedZombieCount);
				hits[i].collider.gameObject.SendMessage("GotHit" ,WeaponDamage , SendMessageOptions.DontRequireReceiver);
				Sparks.gameObject.transform.position = hit.point;	
				Sparks.Emit();
			}
		}
		
			
	}
	
	/// <summary>
	/// Runs only while alive. It keeps the player on the z=0 plane, expires the shield, runs the
	/// flame's capsule casts, and fires the machine-gun burst.
	/// </summary>
	public virtual void Update(){
		if (!Dead)
		{
			// Pinning z to 0 each frame cancels any depth drift from the controller or physics,
			// which keeps the character on the XY plane.
			mytr.position = new Vector3(mytr.position.x, mytr.position.y, 0);
			if (ShieldOn && Time.time > ShieldTimer)
			{
				Shield.SetActive(false);
				ShieldOn = false;
			}
			
			// Each frame of an active flame deals WeaponDamage through a fresh capsule cast, so
			// the damage depends on the frame rate.
			if (FlameOn)
				ShootCapsule();
			if (FlameOn && Time.time + 1 > nextFire2)
			{
				FlameOn = false;
				Flame.SetActive(false);
			}
			// Ending the burst before the firing block means the last 0.3 s of the machine-gun
			// cooldown fires nothing.
			if (shooting && Time.time + .3f > nextFire2)	
				shooting = false;
			if (shooting && nextFire2 > Time.time)
			{
				BullerPos = MuzPos01.position;
				Instantiate(bullet, BullerPos, mytr.rotation );
				for (var i = 0; i < GunShotMuzzle.Length; i++) 
					GunShotMuzzle[i].Emit ();
				
				// Rays start from both muzzles and from a point offset from the body by -1 in y,
				// +1 in z and +0.2 in x.
				RayPos = MuzPos01.position;
				RayPos3 = MuzPos02.position;
				RayPos2 = mytr.position;
				RayPos2.y = RayPos2.y - 1;
				RayPos2.z = RayPos2.z + 1;
				RayPos2.x = RayPos2.x + .2f;	

				// Because of short-circuit evaluation, the first ray that hits fills hitInfo and
				// the later ones are not cast.
				if (Physics.Raycast(RayPos, mytr.forward, out hitInfo, 20) || Physics.Raycast(RayPos2, mytr.forward, out hitInfo, 20)
				|| Physics.Raycast(RayPos3, mytr.forward, out hitInfo, 20))
				{
					// Replaces the body's velocity with a random one instead of adding force, so
					// each frame of the burst knocks it in a new direction.
					if (hitInfo.collider.gameObject.GetComponent<Rigidbody>() && !hitInfo.collider.gameObject.GetComponent<Rigidbody>().isKinematic)
						hitInfo.collider.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-5,5), Random.Range(1,3), Random.Range(1,5));
					Vector3 fwd2 = mytr.TransformDirection (Vector3.forward) * 40;
					Debug.DrawRay(RayPos2, fwd2, Color.red);
					Debug.DrawRay(RayPos3, fwd2, Color.red);
					Debug.DrawRay(RayPos, fwd2, Color.red);
					// The machine gun always sends 1 damage per frame of the burst, whatever
					// WeaponDamage holds.
					if (hitInfo.collider.gameObject.tag == "Zombie" && hitInfo.collider.gameObject.active == true)
					{
						hitInfo.collider.gameObject.SendMessage("GotHit" ,1 , SendMessageOptions.DontRequireReceiver);
						Instantiate(Blood, hitInfo.point, Blood.transform.rotation );
						if (SpotedZombieCount <= 0)
							ResetMe();					
					}					
					else if (hitInfo.collider.gameObject.tag == "Heli" && hitInfo.collider.gameObject.active == true)
					{
						hitInfo.collider.gameObject.SendMessage("GotHit" ,1 , SendMessageOptions.DontRequireReceiver);
						Sparks.gameObject.transform.position = hitInfo.point;	
						Sparks.Emit();
						if (SpotedZombieCount <= 0)
							ResetMe();					
					}					
					else if ((hitInfo.collider.gameObject.tag == "HitRight1" && hitInfo.collider.gameObject.active == true )
					|| (hitInfo.collider.gameObject.tag == "HitRight2" && hitInfo.collider.gameObject.active == true )
					|| (hitInfo.collider.gameObject.tag == "HitLeft1" && hitInfo.collider.gameObject.active == true )
					|| (hitInfo.collider.gameObject.tag == "HitLeft2" && hitInfo.collider.gameObject.active == true ))
					{
						print ("Hitting Vehicle - Zombie Count is now " + SpotedZombieCount);
						if (hitInfo.collider.gameObject.tag == "HitRight1")
							hitInfo.collider.gameObject.transform.parent.gameObject.SendMessage("GotHitRight1" ,1 , SendMessageOptions.DontRequireReceiver);
						else if (hitInfo.collider.gameObject.tag == "HitRight2")
							hitInfo.collider.gameObject.transform.parent.gameObject.SendMessage("GotHitRight2" ,1 , SendMessageOptions.DontRequireReceiver);
						else if (hitInfo.collider.gameObject.tag == "HitLeft1")
							hitInfo.collider.gameObject.transform.parent.gameObject.SendMessage("GotHitLeft1" ,1 , SendMessageOptions.DontRequireReceiver);
						else if (hitInfo.collider.gameObject.tag == "HitLeft2")
							hitInfo.collider.gameObject.transform.parent.gameObject.SendMessage("GotHitLeft2" ,1 , SendMessageOptions.DontRequireReceiver);
						Sparks.gameObject.transform.position = hitInfo.point;	
						Sparks.Emit();
						GameContrl.SendMessage("CoinCollect" ,1 , SendMessageOptions.DontRequireReceiver);	
						GameContrl.SendMessage("ZombieCount" ,-1 , SendMessageOptions.DontRequireReceiver);	
						if (SpotedZombieCount >= 1)
							SpotedZombieCount--;
						if (SpotedZombieCount <= 0)
							ResetMe();				
					}
					else if (hitInfo.collider.gameObject.tag == "Barrel" && hitInfo.collider.gameObject.active == true)
					{
						hitInfo.collider.gameObject.SendMessage("GotHit" ,1 , SendMessageOptions.DontRequireReceiver);	
						Sparks.gameObject.transform.position = hitInfo.point;	
						Sparks.Emit();
					}
					else if (hitInfo.collider.gameObject.tag == "Box" && hitInfo.collider.gameObject.active == true)
					{
						Sparks.gameObject.transform.position = hitInfo.point;	
						Sparks.Emit();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// With integer arguments, Random.Range excludes the upper bound, so WhichDieSound ends up
	/// between 0 and 10.
	/// </summary>
	public virtual void Kills (){
		GameContrl.SendMessage("SmashedSuspect", SendMessageOptions.DontRequireReceiver);
		WhichDieSound = Random.Range(0, 11);
	}
	
	public virtual void KillsHeli (){
		GameContrl.SendMessage("SmashedSuspect", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Called for an enemy that got past. It lowers both counts by 1 without awarding coins.
	/// </summary>
	public virtual void PassedMe (){
		GameContrl.SendMessage("ZombieCount" ,-1 , SendMessageOptions.DontRequireReceiver);	
		if (SpotedZombieCount >= 1)
			SpotedZombieCount--;
		if (SpotedZombieCount <= 0)
			ResetMe();		
	}
	
	/// <summary>
	/// Forwards val coins to GameContrl, then lowers both enemy counts the same way PassedMe does.
	/// </summary>
	public virtual void CoinCollect ( int val   ){
		GameContrl.SendMessage("CoinCollect" ,val , SendMessageOptions.DontRequireReceiver);	
		GameContrl.SendMessage("ZombieCount" ,-1 , SendMessageOptions.DontRequireReceiver);	
		if (SpotedZombieCount >= 1)
			SpotedZombieCount--;
		if (SpotedZombieCount <= 0)
			ResetMe();	
	}
	
	/// <summary>
	/// Only plays the zoom-out sound; the counts and the cover state are left as they are.
	/// </summary>
	public virtual void ResetMe (){
		MyAudio.PlayOneShot(CameraZoomoutSound);		
	}
	
	public virtual RaycastHit GetHitInfo (){
		return hitInfo;
	}
	
	/// <summary>
	/// A coroutine so the death path can wait for animations; the callers here start it with
	/// StartCoroutine. Damage is skipped while the shield is on or the player is dead. The health
	/// check below runs either way, and the Dead flag keeps the death path to one run.
	/// </summary>
	public  IEnumerator  GotHit ( int val   ){
	if (!ShieldOn)
	{
		if (!Dead)
		{
			MyAudio.PlayOneShot(hitSound);
			Health -= val;
			// ChangeHealth receives the damage amount as a float, not the new health value.
			GameContrl.SendMessage("ChangeHealth" ,(float)val , SendMessageOptions.DontRequireReceiver);	
			// The player's blood effect is skipped in Scene01 and Scene02.
			if (Application.loadedLevelName != "Scene02" && Application.loadedLevelName != "Scene01")
			{
				MyBlood.gameObject.SetActive(true);
				MyBlood.Play();
			}
		}
	}
		if (Health <= 0)
		{
		if (!Dead)
		{
			MyAudio.PlayOneShot(DieSound);
			Dead = true;
			// Outside the listed scenes, the explosion uses the prefab's own rotation. In those
			// scenes it uses the player's rotation and MyBoggyToReplace is hidden.
			if (Application.loadedLevelName != "Scene02" && Application.loadedLevelName != "Scene03" && Application.loadedLevelName != "Scene06" && Application.loadedLevelName != "Scene09" && Application.loadedLevelName != "Scene10" && Application.loadedLevelName != "Scene15" && Application.loadedLevelName != "Scene05")
				Instantiate(Explode, mytr.position, Explode.transform.rotation );
			else
			{
				Instantiate(Explode, mytr.position, mytr.rotation );
				MyBoggyToReplace.SetActive(false);
			}
			// On the space-ship levels, the background and mother ship objects are told the game
			// is over as well.
			if (Application.loadedLevelName == "Scene06" || Application.loadedLevelName == "Scene09" || Application.loadedLevelName == "Scene10" || Application.loadedLevelName == "Scene15")
			{
				Stars.SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
				Stars2.SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
				MotherSpaceShip.SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
			}
			MyAnimation.SetBool("Dead", true); 
			// Random.Range with ints gives 1 to 9. Values 1 to 4 (four chances in nine) play the
			// front fall and 5 to 9 the back fall.
			int CurAnim = Random.Range(1, 10);	
			RobotAnim.wrapMode = WrapMode.Once;
			Flame.SetActive(false);
			if (CurAnim < 5)
			{
				RobotAnim["getProjectedFront"].speed = 1;
				RobotAnim.Play("getProjectedFront");
				// Waits until 0.2 s before the projection clip ends, then starts the floor clip,
				// so the two overlap slightly.
				yield return new WaitForSeconds(RobotAnim["getProjectedFront"].length - .2f);
				RobotAnim.wrapMode = WrapMode.Once;
				RobotAnim["hitTheFloorFront"].speed = 1;
				RobotAnim.Play("hitTheFloorFront");
			}
			else
			{	
				RobotAnim["getProjectedBack"].speed = 1;
				RobotAnim.Play("getProjectedBack");
				yield return new WaitForSeconds(RobotAnim["getProjectedBack"].length - .2f);
				RobotAnim.wrapMode = WrapMode.Once;
				RobotAnim["hitTheFloorBack"].speed = 2;
				RobotAnim.Play("hitTheFloorBack");
			}
			// After the fall animation, stops the camera's audio, tells every Barrel and Zombie
			// the game is over, and reports Wrecked.
			MyCamera.GetComponent<AudioSource>().Stop();
			GameObject[] gos2 = null;
			gos2 = GameObject.FindGameObjectsWithTag("Barrel");
			if (gos2.Length > 0)
			{
				foreach (var go2 in gos2 )	
					go2.gameObject.SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
			}
			GameObject[] gos3 = null;
			gos3 = GameObject.FindGameObjectsWithTag("Zombie");
			if (gos3.Length > 0)
			{
				foreach (var go3 in gos3 )	
					go3.gameObject.SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
			}
			GameContrl.SendMessage("Wrecked", SendMessageOptions.DontRequireReceiver);				
			JetPackFire.SetActive(false);
		}
		}
	}
	
	/// <summary>
	/// Ends the run the way a death does (Dead set, audio stopped, GameOver broadcast, Wrecked
	/// sent) but with no damage, explosion or fall, leaving the player in the idle pose.
	/// </summary>
	public virtual void EngineerDied (){
		Dead = true;
		MyCamera.GetComponent<AudioSource>().Stop();
		GameObject[] gos2 = null;
		gos2 = GameObject.FindGameObjectsWithTag("Barrel");
		if (gos2.Length > 0)
		{
			foreach (var go2 in gos2 )	
				go2.gameObject.SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
		}
		GameObject[] gos3 = null;
		gos3 = GameObject.FindGameObjectsWithTag("Zombie");
		if (gos3.Length > 0)
		{
			foreach (var go3 in gos3 )	
				go3.gameObject.SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
		}		
		RobotAnim.wrapMode = WrapMode.Once;
		RobotAnim["idleStandNoAim"].speed = 1;
		RobotAnim.Play("idleStandNoAim");
		GameContrl.SendMessage("Wrecked", SendMessageOptions.DontRequireReceiver);				
		JetPackFire.SetActive(false);
	}
	
	public virtual void GotHitBloodPos ( Vector3 pos   ){
		Instantiate(Blood, pos, Blood.transform.rotation );
	}
	
	/// <summary>
	/// For weapon 1 only Weapons[7] is shown. Otherwise index val - 2 is shown, so weapon 2 shows
	/// Weapons[0] and weapon 8 shows Weapons[6]. Weapons needs at least 8 entries for the weapon-1
	/// case.
	/// </summary>
	public virtual void ChangeWeapon ( int val   ){
		Weapon = val;
		if (val == 1)
		{
			for (int i = 0; i < Weapons.Length; i ++)
				Weapons[i].SetActive(false);
			Weapons[7].SetActive(true);		
		}
		else
		{
			for (int i = 0; i < Weapons.Length; i ++)
			{
				if (val - 2 == i)
					Weapons[i].SetActive(true);
				else
					Weapons[i].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Leaving a layer-22 volume clears the ladder state that OnTriggerEnter set.
	/// </summary>
	public virtual void OnTriggerExit(  Collider other   ){
		if (!Dead && other.GetComponent<Collider>().gameObject.layer == 22)
		{
			OnLadder = false;
			GameContrl.SendMessage("OnLadder", false, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// With a key held, this spends one key, reports the new count and opens CurrentDoor. Without
	/// one, it sends GateError to the door.
	/// </summary>
	public virtual void UseGreenKey (){
		if (HaveKeyGreen > 0)
		{
			HaveKeyGreen--;
			GameContrl.SendMessage("GreenKey", HaveKeyGreen, SendMessageOptions.DontRequireReceiver);
			CurrentDoor.SendMessage("Open", SendMessageOptions.DontRequireReceiver);
		}
		else
			CurrentDoor.SendMessage("GateError", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void UseBlueKey (){
		if (HaveKeyBlue > 0)
		{
			HaveKeyBlue--;
			GameContrl.SendMessage("BlueKey", HaveKeyBlue, SendMessageOptions.DontRequireReceiver);
			CurrentDoor.SendMessage("Open", SendMessageOptions.DontRequireReceiver);
		}	
		else
			CurrentDoor.SendMessage("GateError", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void BossKilled (){
		GameContrl.SendMessage("BossKilled", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Touching a Zombie or Barrel costs 3 health at most every 3 s. On space-ship levels the
	/// touched object also gets 100 damage on every contact.
	/// </summary>
	public virtual void OnControllerColliderHit(  ControllerColliderHit hit   ){
		if (!Dead)
		{
			if (hit.gameObject.tag == "Zombie" || hit.gameObject.tag == "Barrel")
			{
				if (SpaceShipLevel)
					hit.gameObject.SendMessage("GotHit", 100, SendMessageOptions.DontRequireReceiver);
				if (Time.time > hittingEnemyTimer)
				{
					StartCoroutine(GotHit(3));
					hittingEnemyTimer = Time.time + 3;
				}
			}		
		}	
	}
	
	/// <summary>
	/// Healing applies only while Health is 20 or less, so it can overshoot: Health 20 with val 5
	/// gives 25, after which healing stops.
	/// </summary>
	public virtual void IncreaseHleath ( int val   ){
		if(Health <= 20)
			Health += val;
	}
	
	/// <summary>
	/// Deals 3 damage every 0.5 s while inside a layer-24 volume. There is no Dead check here, but
	/// GotHit itself skips damage once dead.
	/// </summary>
	public virtual void OnTriggerStay(  Collider other2   ){
		if (other2.GetComponent<Collider>().gameObject.layer == 24)
		{
			if (Time.time > DamageObjectTimer)
			{
				StartCoroutine(GotHit(3));
				DamageObjectTimer = Time.time + .5f;
			}
		}		
	}	
	
	/// <summary>
	/// Handles each trigger by the entered object's layer, and only the first matching branch runs.
	/// Nothing is handled once Dead is set.
	/// </summary>
	public virtual void OnTriggerEnter(  Collider other   ){
		if (!Dead)
		{
			if (other.GetComponent<Collider>().gameObject.layer == 4)
			{
				other.GetComponent<Collider>().gameObject.SendMessage("Explode", SendMessageOptions.DontRequireReceiver);
				// The amount is Health - 2, so the hit always leaves 2 health: from 20 it deals
				// 18, from 15 it deals 13. ShieldOn is set afterwards because GotHit applies
				// damage before its first yield, and setting the shield first would block this
				// hit.
				StartCoroutine(GotHit((int)(18 - (20 - Health))));				
				MySmoke.SetActive(true);
				ShieldOn = true;
				ShieldTimer = Time.time + 300;
			}
			else if (other.GetComponent<Collider>().gameObject.layer == 12)
			{
				Destroy(other.GetComponent<Collider>().gameObject);
				GameContrl.SendMessage("CoinCollect" ,1 , SendMessageOptions.DontRequireReceiver);	
			}
			else if (other.GetComponent<Collider>().gameObject.layer == 11)
			{
				Destroy(other.GetComponent<Collider>().gameObject);
				MyAudio.PlayOneShot(PickupHealthSound);
				StartCoroutine(EndMission ());
			}	
			else if (other.GetComponent<Collider>().gameObject.layer == 13)
			{
				Destroy(other.GetComponent<Collider>().gameObject);
				Shield.SetActive(true);
				ShieldOn = true;
				MyAudio.PlayOneShot(ShieldPickupSound);	
				ShieldTimer = Time.time + 10;
			}	
			else if (other.GetComponent<Collider>().gameObject.layer == 15 || other.GetComponent<Collider>().gameObject.layer == 2)
			{
				// A door only remembers itself as CurrentDoor when some key is held. With no keys
				// it gets GateError at once.
				if (HaveKeyGreen > 0 || HaveKeyBlue > 0)
				{
					CurrentDoor = other.GetComponent<Collider>().gameObject;
					CurrentDoor.SendMessage("AtTheDoor", SendMessageOptions.DontRequireReceiver);
				}
				else
					other.GetComponent<Collider>().gameObject.SendMessage("GateError", SendMessageOptions.DontRequireReceiver);
			}
			else if (other.GetComponent<Collider>().gameObject.layer == 18)
			{
				// EndMission sets Dead, ends the level and opens the end door. In the listed
				// scenes the player's model, jet pack and gun are also hidden.
				StartCoroutine(EndMission ());
				other.GetComponent<Collider>().gameObject.SendMessage("OpenEndDoor", SendMessageOptions.DontRequireReceiver);	
				if (Application.loadedLevelName == "Scene05" || Application.loadedLevelName == "Scene06" || Application.loadedLevelName == "Scene09" || Application.loadedLevelName == "Scene10")
				{
					MyRenderer.enabled = false;
					JetPackGO.SetActive(false);
					GunGO.SetActive(false);
					if (Application.loadedLevelName == "Scene05")
						CurHelmetGO.SetActive(false);
					if (Application.loadedLevelName == "Scene06" || Application.loadedLevelName == "Scene09" || Application.loadedLevelName == "Scene10" || Application.loadedLevelName == "Scene15")
					{
						Stars.SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
						Stars2.SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
						MotherSpaceShip.SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
					}
				}
				if (Application.loadedLevelName == "Scene07")
					other.GetComponent<Collider>().gameObject.SendMessage("TalkToEngineers", SendMessageOptions.DontRequireReceiver);	
			}		
			else if (other.GetComponent<Collider>().gameObject.layer == 14)
				StartCoroutine(GotHit(2));
			else if (other.GetComponent<Collider>().gameObject.layer == 19)
			{
				Destroy(other.GetComponent<Collider>().gameObject);
				GameContrl.SendMessage("GotGrenades", SendMessageOptions.DontRequireReceiver);
			}
			else if (other.GetComponent<Collider>().gameObject.layer == 16)
				other.GetComponent<Collider>().gameObject.SendMessage("DetectedPlayerNow", SendMessageOptions.DontRequireReceiver);
			else if (other.GetComponent<Collider>().gameObject.layer == 20)
			{
				// Deals 1 damage and destroys the entering object. Sparks appear only in Scene02
				// and Scene03.
				StartCoroutine(GotHit(1));
				if (other.GetComponent<Collider>().gameObject != null)
					Destroy(other.GetComponent<Collider>().gameObject);
				if (Application.loadedLevelName == "Scene02" || Application.loadedLevelName == "Scene03")
				{
					Sparks.gameObject.transform.position = other.transform.position;	
					Sparks.Emit();
				}
			}	
			else if (other.GetComponent<Collider>().gameObject.layer == 22)
			{
				OnLadder = true;
				GameContrl.SendMessage("OnLadder", true, SendMessageOptions.DontRequireReceiver);
			}	
			else if (other.GetComponent<Collider>().gameObject.layer == 23)
			{
				// The entering object is parented to the player, the player's visuals are hidden,
				// and the buggy ending runs.
				GameContrl.SendMessage("BoggyTime", true, SendMessageOptions.DontRequireReceiver);
				GameContrl.SendMessage("HeliTime", false, SendMessageOptions.DontRequireReceiver);
				other.transform.parent = mytr;
				MyRenderer.enabled = false;	
				JetPackGO.SetActive(false);
				GunGO.SetActive(false);
				EndMissionBuggy();
			}
			else if (other.GetComponent<Collider>().gameObject.layer == 24)
			{
				// Shares DamageObjectTimer with OnTriggerStay, so entering does not add a second
				// hit within the same 0.5 s window.
				if (Time.time > DamageObjectTimer)
				{
					StartCoroutine(GotHit(3));
					DamageObjectTimer = Time.time + .5f;
				}
			}	
			else if (other.GetComponent<Collider>().gameObject.layer == 26)
			{
				MyAudio.PlayOneShot(PickupSound);
				Destroy(other.GetComponent<Collider>().gameObject);
				HaveKeyGreen++;
				GameContrl.SendMessage("GreenKey", HaveKeyGreen, SendMessageOptions.DontRequireReceiver);
			}
			else if (other.GetComponent<Collider>().gameObject.layer == 27)
			{		
				MyAudio.PlayOneShot(PickupSound);		
				Destroy(other.GetComponent<Collider>().gameObject);
				HaveKeyBlue++;
				GameContrl.SendMessage("BlueKey", HaveKeyBlue, SendMessageOptions.DontRequireReceiver);
			}		
			else if (other.GetComponent<Collider>().gameObject.layer == 31)
			{
				MyAudio.PlayOneShot(PickupSound);
				Destroy(other.GetComponent<Collider>().gameObject);
				Generator.SendMessage("GotKeyCode", SendMessageOptions.DontRequireReceiver);
			}
			else if (other.GetComponent<Collider>().gameObject.layer == 30)
				Generator.SendMessage("ShutDownGenerator", SendMessageOptions.DontRequireReceiver);
			else if (other.GetComponent<Collider>().gameObject.layer == 25)
			{
				// Destroys the pickup and tells GameContrl to grant bullets.
				Destroy(other.GetComponent<Collider>().gameObject);
				GameContrl.SendMessage("GotBullets", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// Ends the level. Setting Dead stops shooting, Update and lane moves, and all Barrel and
	/// Zombie objects get GameOver. The final sound plays 0.5 s before the reload clip ends.
	/// </summary>
	public virtual IEnumerator EndMission (){
		MyAudio.PlayOneShot(MissionAccomplished);
		GameContrl.SendMessage("LevelFinished", SendMessageOptions.DontRequireReceiver);
		Dead = true;
		MyCamera.GetComponent<AudioSource>().Stop();
		GameObject[] gos2 = null;
		gos2 = GameObject.FindGameObjectsWithTag("Barrel");
		if (gos2.Length > 0)
		{
			foreach (var go2 in gos2 )	
				go2.gameObject.SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
		}
		GameObject[] gos3 = null;
		gos3 = GameObject.FindGameObjectsWithTag("Zombie");
		if (gos3.Length > 0)
		{
			foreach (var go3 in gos3 )	
				go3.gameObject.SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
		}		
		RobotAnim.wrapMode = WrapMode.Once;
		RobotAnim["standReload"].speed = 1;
		RobotAnim.Play("standReload");
		yield return new WaitForSeconds(RobotAnim["standReload"].length - .5f);
		MyAudio.PlayOneShot(ChangeWeaponSound);
	}
	
	/// <summary>
	/// Same ending as EndMission without the reload animation or the delayed sound. The buggy sound
	/// plays at once.
	/// </summary>
	public virtual void EndMissionBuggy (){
		MyAudio.PlayOneShot(MissionAccomplished);
		GameContrl.SendMessage("LevelFinished", SendMessageOptions.DontRequireReceiver);
		Dead = true;
		MyCamera.GetComponent<AudioSource>().Stop();
		GameObject[] gos2 = null;
		gos2 = GameObject.FindGameObjectsWithTag("Barrel");
		if (gos2.Length > 0)
		{
			foreach (var go2 in gos2 )	
				go2.gameObject.SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
		}
		GameObject[] gos3 = null;
		gos3 = GameObject.FindGameObjectsWithTag("Zombie");
		if (gos3.Length > 0)
		{
			foreach (var go3 in gos3 )	
				go3.gameObject.SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
		}
		MyAudio.PlayOneShot(BuggySound);
	}
	
	/// <summary>
	/// Same ending again, with the helicopter sound.
	/// </summary>
	public virtual void EndMissionHeli (){
		MyAudio.PlayOneShot(MissionAccomplished);
		GameContrl.SendMessage("LevelFinished", SendMessageOptions.DontRequireReceiver);
		Dead = true;
		MyCamera.GetComponent<AudioSource>().Stop();
		GameObject[] gos2 = null;
		gos2 = GameObject.FindGameObjectsWithTag("Barrel");
		if (gos2.Length > 0)
		{
			foreach (var go2 in gos2 )	
				go2.gameObject.SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
		}
		GameObject[] gos3 = null;
		gos3 = GameObject.FindGameObjectsWithTag("Zombie");
		if (gos3.Length > 0)
		{
			foreach (var go3 in gos3 )	
				go3.gameObject.SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
		}
		MyAudio.PlayOneShot(HeliSound);
	}
	
	/// <summary>
	/// Adds one spotted enemy, mirrors it to GameContrl and passes the new count to the Animator.
	/// </summary>
	public virtual void SpotZombie (){
		SpotedZombieCount ++;
		GameContrl.SendMessage("ZombieCount" ,1 , SendMessageOptions.DontRequireReceiver);	
		MyAnimation.SetInteger("ZombieCount", SpotedZombieCount); 
	}
	
	/// <summary>
	/// Counts a vehicle as 16 enemies and switches the player into cover with the shield shown. The
	/// camera gets SpotZombie with the position, and FocusOut follows 1 s later.
	/// </summary>
	public virtual IEnumerator SpotVehicle ( Vector3 val   ){
		SpotedZombieCount += 16;
		GameContrl.SendMessage("ZombieCount" ,16 , SendMessageOptions.DontRequireReceiver);	
		MyAudio.PlayOneShot(CameraZoominSound);
		MyAnimation.SetBool("SpotedZombies", true); 
		SpotedZombies = true;
		MyCamera.gameObject.SendMessage("SpotZombie" ,val , SendMessageOptions.DontRequireReceiver);
		print ("Spotted Vehicle Cur Count is " + SpotedZombieCount);
		MyAnimation.SetBool("Ducking", true); 
		Ducking = true;
		GameContrl.SendMessage("Cover", true, SendMessageOptions.DontRequireReceiver);
		Shield.SetActive(true);	
		MyAnimation.SetInteger("ZombieCount", SpotedZombieCount); 
		yield return new WaitForSeconds(1);
		MyCamera.gameObject.SendMessage("FocusOut" , SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Loads the scene named "Menu", which ends this scene.
	/// </summary>
	public virtual void AlertClicked (){
		Application.LoadLevel("Menu");
	}
	
	/// <summary>
	/// Zeroes the local count and the spotted flag without calling ResetMe or notifying GameContrl.
	/// </summary>
	public virtual void DisableSpotZombie (){
		SpotedZombieCount = 0;	
		SpotedZombies = false;
	}
	
	public virtual void  OnEnable (){
	}
	
	public virtual void  OnDisable (){
	}
	
	/// <summary>
	/// Steps the animation state one position left: DashingRight goes to Middle, Middle goes to
	/// DashingLeft, and DashingLeft does nothing. Only the animation and state change here; the
	/// position is not moved by this code.
	/// </summary>
	public virtual IEnumerator MoveLeft (){
		if (!Dead)
		{
			RobotAnim["jumpToApix"].speed = 2;
			RobotAnim.wrapMode = WrapMode.Once;
			if (robotanimstate == "DashingRight")
			{
				MyAudio.PlayOneShot(MoveSound);
				Dashing = true;		
				RobotAnim.Play("jumpToApix");		
				robotanimstate = "Middle";
				// Dashing stays true for the clip's length minus 1.2 s. A 2 s clip gives 0.8 s,
				// even though speed 2 makes the clip itself play in about 1 s.
				yield return new WaitForSeconds(RobotAnim["jumpToApix"].length - 1.2f);
				Dashing = false;
			}
			else if (robotanimstate == "Middle")
			{
				MyAudio.PlayOneShot(MoveSound);
				Dashing = true;
				RobotAnim.wrapMode = WrapMode.Once;
				RobotAnim.Play("jumpToApix");		
				robotanimstate = "DashingLeft";
				yield return new WaitForSeconds(RobotAnim["jumpToApix"].length - 1.2f);
				Dashing = false;	
			}
		}
	}
	
	/// <summary>
	/// Mirror of MoveLeft: DashingLeft goes to Middle, Middle goes to DashingRight, and
	/// DashingRight does nothing.
	/// </summary>
	public virtual IEnumerator MoveRight (){
		if (!Dead)
		{
			RobotAnim["jumpToApix"].speed = 2;
			RobotAnim.wrapMode = WrapMode.Once;
			if (robotanimstate == "DashingLeft")
			{
				MyAudio.PlayOneShot(MoveSound);
				Dashing = true;		
				RobotAnim.Play("jumpToApix");
				robotanimstate = "Middle";
				yield return new WaitForSeconds(RobotAnim["jumpToApix"].length - 1.2f);
				Dashing = false;
			}
			else if (robotanimstate == "Middle")
			{
				MyAudio.PlayOneShot(MoveSound);
				Dashing = true;		
				RobotAnim.Play("jumpToApix");
				robotanimstate = "DashingRight";
				yield return new WaitForSeconds(RobotAnim["jumpToApix"].length  - 1.2f);
				Dashing = false;
			}
		}
	}
	
	/// <summary>
	/// Toggles between ducking and standing, but only while enemies are spotted and the count is
	/// above 0. The cover label is updated to match.
	/// </summary>
	public virtual void OutOfCover (){
		if (Ducking && SpotedZombies && SpotedZombieCount > 0)
		{
			MyAnimation.SetBool("Ducking", false); 
			Ducking = false;
			GameContrl.SendMessage("CoverLableChange", true, SendMessageOptions.DontRequireReceiver);
		}
		else if (SpotedZombies && SpotedZombieCount > 0)
		{
			MyAnimation.SetBool("Ducking", true); 
			Ducking = true;
			GameContrl.SendMessage("CoverLableChange", false, SendMessageOptions.DontRequireReceiver);
		}
	}
}
