/*
 * Drives one enemy soldier that waits until the player is seen or hits it, then turns toward the
 * player and alternates between walking, a close-range kick and timed far attacks. Engagement
 * starts through CheckForPlayer polling, through GotHit via DetectedPlayerNow, or at once in Start
 * for the Scene05 level. Update reads the shared flags FarAttack, FarAttackInProgress and
 * CloseAttackInProgress to decide whether to move or attack, and the attack coroutines clear those
 * flags when their animation finishes. Damage builds up in Health until it reaches MyHealth, which
 * triggers the death rewards and ragdoll.
 */
using System.Collections;
using UnityEngine;

public class MarineShooterwithKI : MonoBehaviour {

	public GameObject myRagDoll;
	/// <summary>
	/// Damage taken so far, counting up from zero; death happens once it reaches MyHealth.
	/// </summary>
	public int Health = 0;
	
	private bool Dead;
	private Transform Tr;
	public Transform Player;
	private Vector3 PlayerPosNoY;

	private float dist;
	private float distY;
	
	/// <summary>
	/// Seconds between close-range kicks; reset to a random 2 or 3 before each attack, because the
	/// integer Random.Range excludes its upper bound.
	/// </summary>
	private float fireRate = 3f;
	private float nextFire = 0f;
	public ParticleEmitter GunShotMuzzle;

	private bool CanShoot;
	
	
	public AudioClip ShotSound;
	public GameObject bullet;
	private Vector3 bullerPos;
	
	private bool gotSpoted;
	public ParticleEmitter myWarnning;
	
	
	public AudioClip WarningSound;
	public AudioClip DieSound;
	
	public Animation MyAnimation;
	private int g;
	string whichAnim;
	int shootrange;
	
	private float DamageRange;
	
	public int EarnCoinValue;
	
	public LineRenderer lineRenderer;
	
	private float stopTime;
	public int DamageValue;
	
	private Vector3 zapNoise = Vector3.zero;
	private float yVelocity=0.0F;
	private float newPosition;
	private float movetopos;
	
	public float smoothTime = 0.3F;
	
	private float yVelocity2=0.0F;
	
	public int MyHealth;
	public GameObject Pickups;
	
	private float MiniMarineRestTime;
	
	private Vector3 BulletPos;
	
	private RaycastHit hitInfo;
	
	private bool PlayerCloseBy;
	
	private bool Jumping;
	
	private bool takingDamage;
	
	private bool headingRight;
	
	private Quaternion UpPos;
	
	private Quaternion DownPos;
	
	public float FlyingSpeed;
	public bool UseNavMesh = true;
	
	public int EnemyType = 1;
	
	private bool FarAttack ;
	/// <summary>
	/// Time the current far-attack wait began; Update compares Time.time minus this against
	/// FarAttackRandWait.
	/// </summary>
	private float FarAttackTimer;
	public float farAttackRate = 5f;
	public float reachTime = 1.5f;
	public float verticalOnlyMin = 0.5f;
	private float FarAttackRandWait;
	private bool FarAttackInProgress;
	
	private bool CloseAttackInProgress;
	
	public GameObject Coin;
	
	public RootMotion.FinalIK.AimIK aimingSystem;
	
	private bool PlayerShotAtMe;
	
	private int RandAnim;
	
	public Transform AimPos;
	
	private SkinnedMeshRenderer MyRenderer;
	
	public Transform handPos;
	
	private bool GetCloseFirst;
	/// <summary>
	/// Walk-in target used only in Scene05: a point 13.3 units along x toward the player's side;
	/// GetCloseFirst stays set until the enemy passes its x.
	/// </summary>
	private Vector3 NewDist;
	private bool NavStarted;
	public float speed ;
	public float StoppingDist ;
	
	 private bool Scene05Stopping;
 	private bool OnRight;
	
	private bool GrenadePlusGun;
	 /// <summary>
	 /// Chooses grenade or gun for the combined type: values 0 to 5 throw a grenade if the player
	 /// is within 10 units, so a fresh pick gives the grenade 6 chances in 10.
	 /// </summary>
	 private int GrenadePlusGunWhich;
 	public GameObject Bullet2;
	public AudioClip ShotSound2;
	private AudioSource MyAudio;
	
	void Awake () {
		// Runs in Awake so Player is set before any Start, including this one, which reads
		// Player.position in Scene05.
		Player = GameObject.FindWithTag("Player").GetComponent<Transform>();
	}
	
	
	void Start () {
		Tr = transform;
		MyAudio = GetComponent<AudioSource>();
		
		MyRenderer = Tr.GetComponentInChildren<SkinnedMeshRenderer>();
		BulletPos = Tr.position + Vector3.up*1f; 
		Health = 0;
		// Integer overload, so the result is 2 or 3 seconds.
		fireRate = Random.Range(2,4);
		MyAnimation = GetComponent("Animation") as Animation;
		
		// RandAnim picks one of three idle clips for the enemy's whole life; every return to idle
		// reuses the same choice.
		RandAnim = Random.Range(0,3);
		if(RandAnim == 0 ){
			whichAnim = "idle-1";
		}
		else if(RandAnim == 1){
			whichAnim = "idle-2";
		}
		else
		{
			whichAnim = "idle-3";
		}
		MyAnimation.wrapMode = WrapMode.Loop;
		MyAnimation[whichAnim].speed = 1.0f;
		MyAnimation.CrossFade(whichAnim);
		shootrange = 8;
		
		DamageRange = 15f;
		
		headingRight = true;
		
		// Random height offset of 0.8 to 1.2 units above the spawn point.
		movetopos=Tr.position.y +Random.Range(0.8f,1.2f);
        // Type 3 enemies alternate grenades and gun shots except in Scene05 and Scene02; starting
        // GrenadePlusGunWhich at 1 makes the first far attack a grenade when the player is under
        // 10 units away.
        if(EnemyType==3&&Application.loadedLevelName!="Scene05"&&Application.loadedLevelName!="Scene02"){
            GrenadePlusGun=true;
            GrenadePlusGunWhich=1;
    	}
		// Integer overload with an exclusive maximum, so the first far-attack wait is always 1
		// second.
		FarAttackRandWait = Random.Range(1,2);
		
		// In Scene05 the enemy engages immediately and walks toward NewDist instead of waiting to
		// be seen.
		if(Application.loadedLevelName == "Scene05"){
			GetCloseFirst = true;
			Scene05Stopping = true;
			
				FarAttackTimer = Time.time;
				if(Tr.position.x > Player.position.x){
					NewDist.y = Tr.position.y;
					NewDist.x = Tr.position.x-13.3f;
					NewDist.z =0;
					OnRight = true;
				}
				else{
					NewDist.y = Tr.position.y;
					NewDist.x = Tr.position.x+13.3f;
					NewDist.z =0;
				}
				NavStarted = true;
				PlayerCloseBy = true;
				
				if(!gotSpoted){
					gotSpoted = true;
					Player.gameObject.SendMessage ("SpotZombie",SendMessageOptions.DontRequireReceiver);
					myWarnning.emit = true;
					MyAudio.PlayOneShot (WarningSound);
				}
		}
		else{
			// Polls once a second, starting after one second, until the enemy becomes visible.
			InvokeRepeating("CheckForPlayer",1,1);
		}
	} 
	
	void DoAJump(){
		StartCoroutine(Jump());
	}
	
	/// <summary>
	/// Starts the jump clip and waits half its length; nothing follows the wait, so the coroutine
	/// only plays the animation.
	/// </summary>
	IEnumerator Jump() {
			whichAnim = "jump";
			MyAnimation.wrapMode = WrapMode.Once;
			MyAnimation[whichAnim].speed= 1.0f;
			MyAnimation.CrossFade(whichAnim);
			yield return new WaitForSeconds((MyAnimation["jump"].length)/2);
		}
	
	
	/// <summary>
	/// Runs after the animation update, so the IK target one unit below the player's position bends
	/// the pose animated this frame.
	/// </summary>
	void LateUpdate(){
		if(PlayerCloseBy){
			aimingSystem.solver.IKPosition = Player.position + Vector3.up * -1;	
		}
	}
	
	
	void CheckForPlayer () {
		// Renderer visibility stands in for line of sight; the check is skipped once the enemy is
		// engaged or was shot, since those paths already engaged it.
		if(MyRenderer.isVisible&&!PlayerCloseBy && !PlayerShotAtMe){
			FarAttackTimer = Time.time;
			NavStarted = true;
			PlayerCloseBy = true;
			
			if(!gotSpoted){
				gotSpoted = true;
				Player.gameObject.SendMessage ("SpotZombie",SendMessageOptions.DontRequireReceiver);
				myWarnning.emit = true;
				MyAudio.PlayOneShot (WarningSound);
			}
			// Polling stops after the first engagement; Respawn restarts it.
			CancelInvoke("CheckForPlayer");
		}
	}
	
	void Update () {
			if(!Dead && PlayerCloseBy){
				
				dist=Mathf.Abs (Player.position.x - Tr.position.x);
				distY=Player.position.y - Tr.position.y;
				
				PlayerPosNoY = Player.position;
				PlayerPosNoY.y = Tr.position.y;
				// Aims one unit below the player and flattens y so the enemy only yaws, turning at
				// most 120 degrees per second.
				Vector3 relativePos = ((Player.position+(Vector3.up *-1))  - Tr.position);
				relativePos.y =0;
                Quaternion rotation = Quaternion.LookRotation(relativePos);
           		Tr.rotation = Quaternion.RotateTowards (Tr.rotation, rotation, Time.deltaTime *120);	
				if(!Dead){
				
				
					Vector3 dir = (Player.position - Tr.position );
					dir.z++;
					// Clears GetCloseFirst once the enemy reaches or passes NewDist.x, checked
					// from whichever side it started on.
					if(OnRight){
						if(Tr.position.x <= NewDist.x){
							GetCloseFirst = false;
						}	
					}
					else{
						if(Tr.position.x >= NewDist.x){
							GetCloseFirst = false;
						}	
					}
					
					// Kick range: within 1.5 units horizontally, with the player between 1.5 units
					// below and 0.5 units above. Example: dist 1.2, distY -0.4 kicks; distY 0.6
					// does not.
					if (dist < 1.5f && distY < 0.5f && distY > -1.5f )
					{
						NavStarted = false;
						if(aimingSystem.enabled){
							aimingSystem.Disable();
						}
						if (Time.time > nextFire){
							// Blocks retriggering at once; PersormCloseAttack then overwrites
							// nextFire with its own fresh fireRate.
							nextFire = Time.time + fireRate;
							CloseAttackInProgress = true;
							StartCoroutine(PersormCloseAttack());
						}
						else{
						if(!CloseAttackInProgress){;
							if(RandAnim == 0 ){
								whichAnim = "idle-1";
							}
							else if(RandAnim == 1){
								whichAnim = "idle-2";
							}
							else
							{
								whichAnim = "idle-3";
							}
							MyAnimation.wrapMode = WrapMode.Loop;
							MyAnimation[whichAnim].speed = 1.0f;
							MyAnimation.CrossFade(whichAnim);
						}
						}
						
					
					}
					 
					// A far attack is armed only when the wait has passed, no attack is pending or
					// running, the walk-in has finished and the player is under 11 units away
					// horizontally.
					if(Time.time -FarAttackTimer > FarAttackRandWait && !FarAttack && !FarAttackInProgress  && !GetCloseFirst){ 
						if( dist<11){
							FarAttack = true;
							FarAttackTimer = Time.time;
							FarAttackRandWait = farAttackRate;
							if(!PlayerShotAtMe){
								// After the first attack the wait becomes farAttackRate plus 2 or
								// 3 seconds, or exactly plus 2 once the player has shot this
								// enemy. With farAttackRate 5 that gives 7 or 8 seconds, or 7.
								FarAttackRandWait += Random.Range(2,4);
							}
							else{
								FarAttackRandWait += Random.Range(2,3);
							}
						}
					}
					
					// In Scene05 the same timer arms far attacks regardless of distance, because
					// Scene05Stopping keeps the enemy from walking closer.
					if(Scene05Stopping && Time.time -FarAttackTimer > FarAttackRandWait && !FarAttack && !FarAttackInProgress   && !GetCloseFirst){ 
							FarAttack = true;
							FarAttackTimer = Time.time;
							FarAttackRandWait = farAttackRate;
							if(!PlayerShotAtMe){
								FarAttackRandWait += Random.Range(2,4);
							}
							else{
								FarAttackRandWait += Random.Range(2,3);
							}
						
					}
					
					
					// If != farAttack  && it is close attack || far attackk run to sploted place otherwise
					if(!FarAttack && !CloseAttackInProgress  && !FarAttackInProgress && UseNavMesh){
						if(!NavStarted){
							NavStarted = true;
						}
						if(aimingSystem.enabled){
							aimingSystem.Disable();
						}
						// Walking is a plain local-forward translate, so it relies on the rotation
						// above to face the player.
						if(GetCloseFirst){
							whichAnim = "walk";
							MyAnimation.wrapMode = WrapMode.Loop;
							MyAnimation[whichAnim].speed = 1.0f;
							MyAnimation.CrossFade(whichAnim);
							Tr.Translate(Vector3.forward * Time.deltaTime * speed);
						}
						else{
							// Stops at StoppingDist; Scene05Stopping makes the enemy stand in
							// place once its walk-in is done.
							if(dist > StoppingDist && !Scene05Stopping){
								whichAnim = "walk";
								MyAnimation.wrapMode = WrapMode.Loop;
								MyAnimation[whichAnim].speed = 1.0f;
								MyAnimation.CrossFade(whichAnim);
								Tr.Translate(Vector3.forward * Time.deltaTime * speed);
							}
							else{
								NavStarted = false;
								if(RandAnim == 0 ){
									whichAnim = "idle-1";
								}
								else if(RandAnim == 1){
									whichAnim = "idle-2";
								}
								else
								{
									whichAnim = "idle-3";
								}
								MyAnimation.wrapMode = WrapMode.Loop;
								MyAnimation[whichAnim].speed = 1.0f;
								MyAnimation.CrossFade(whichAnim);
							}
						}
						
					}
					else{
						// Starts a far attack only once; FarAttackInProgress keeps later frames
						// from starting another until the coroutine clears both flags.
						if(FarAttack && !CloseAttackInProgress  && !FarAttackInProgress){
						NavStarted = false;
						FarAttackInProgress = true;
						aimingSystem.enabled = true;
						
						if(GrenadePlusGun){
							if(GrenadePlusGunWhich <= 5 && dist<10){
								StartCoroutine(PerformFarAttack());
							}
							else{
								StartCoroutine(PerformFarAttackGun ());
							}
							
							// Rolled after each combined-type attack to choose the next weapon.
							GrenadePlusGunWhich = Random.Range(0,10);
						}
						else{
							StartCoroutine(PerformFarAttack());
						}
			
			
			
							}
						// Adds a second, slower turn toward the player while an attack is pending
						// or running.
						Tr.rotation = Quaternion.RotateTowards (Tr.rotation, rotation, Time.deltaTime * 80);		
					}
				}
				// Pins the enemy to the z = 0 plane after movement and rotation.
				Tr.position = new Vector3(Tr.position.x,Tr.position.y,0f);
			}
	}
	
	IEnumerator PerformFarAttackGun () {
		if(!PlayerShotAtMe){
			fireRate = Random.Range(2,4);
		}
		else{
			fireRate = Random.Range(2,3);
		}
		MyAnimation.wrapMode = WrapMode.Once;
			
			
			whichAnim = "shoot_stand";
			MyAnimation[whichAnim].speed = 1.0f;
			MyAnimation.Play(whichAnim);
			// Fires at the midpoint of the clip and returns to idle after the second half, so the
			// attack lasts one clip length.
			yield return new WaitForSeconds((MyAnimation[whichAnim].length)/2);
			MyAudio.PlayOneShot (ShotSound2);
			GunShotMuzzle.Emit ();
			BulletPos = (AimPos.position );
			Instantiate(Bullet2, GunShotMuzzle.transform.position,AimPos.rotation);
			
			yield return new WaitForSeconds((MyAnimation[whichAnim].length)/2);
			if(RandAnim == 0 ){
							whichAnim = "idle-1";
						}
						else if(RandAnim == 1){
							whichAnim = "idle-2";
						}
						else
						{
							whichAnim = "idle-3";
						}
						MyAnimation.wrapMode = WrapMode.Loop;
						MyAnimation[whichAnim].speed = 1.0f;
						MyAnimation.CrossFade(whichAnim);
		// Clearing both flags lets Update move again and restarts the far-attack cycle.
		FarAttackInProgress = false;
		FarAttack = false;
		
	}
	
	IEnumerator PerformFarAttack() {
		if(!PlayerShotAtMe){
			fireRate = Random.Range(2,4);
		}
		else{
			fireRate = Random.Range(2,3);
		}
		
		
		if(EnemyType == 1){
			
			MyAnimation.wrapMode = WrapMode.Once;
			
			
			whichAnim = "shoot_stand";
			MyAnimation[whichAnim].speed = 1.0f;
			MyAnimation.Play(whichAnim);
			yield return new WaitForSeconds((MyAnimation[whichAnim].length)/2);
			MyAudio.PlayOneShot (ShotSound);
			GunShotMuzzle.Emit ();
			BulletPos = (AimPos.position );
			Instantiate(bullet, GunShotMuzzle.transform.position,AimPos.rotation);
			
			yield return new WaitForSeconds((MyAnimation[whichAnim].length)/2);
			if(RandAnim == 0 ){
							whichAnim = "idle-1";
						}
						else if(RandAnim == 1){
							whichAnim = "idle-2";
						}
						else
						{
							whichAnim = "idle-3";
						}
						MyAnimation.wrapMode = WrapMode.Loop;
						MyAnimation[whichAnim].speed = 1.0f;
						MyAnimation.CrossFade(whichAnim);
		}
		else if(EnemyType == 2){
			MyAnimation.wrapMode = WrapMode.Once;
			
			
			whichAnim = "shoot_stand";
			MyAnimation[whichAnim].speed = 1.0f;
			MyAnimation.Play(whichAnim);
			yield return new WaitForSeconds((MyAnimation[whichAnim].length)/2);
			MyAudio.PlayOneShot (ShotSound);
			GunShotMuzzle.Emit ();
			BulletPos = (AimPos.position );
			// Type 2 fires three bullets: the aim direction plus copies turned 5 degrees to either
			// side.
			UpPos= AimPos.rotation * Quaternion.Euler(1,5,1);
			DownPos = AimPos.rotation * Quaternion.Euler(1,-5,1);
			
			Instantiate(bullet, GunShotMuzzle.transform.position,AimPos.rotation);
			
			
			Instantiate(bullet, GunShotMuzzle.transform.position,UpPos);
			
			Instantiate(bullet, GunShotMuzzle.transform.position,DownPos);
			
			yield return new WaitForSeconds((MyAnimation[whichAnim].length)/2);
			if(RandAnim == 0 ){
							whichAnim = "idle-1";
						}
						else if(RandAnim == 1){
							whichAnim = "idle-2";
						}
						else
						{
							whichAnim = "idle-3";
						}
						MyAnimation.wrapMode = WrapMode.Loop;
						MyAnimation[whichAnim].speed = 1.0f;
						MyAnimation.CrossFade(whichAnim);
		}
		else if(EnemyType == 3){
			//Granade
			MyAnimation.wrapMode = WrapMode.Once;
			
			
			whichAnim = "granade";
			MyAnimation[whichAnim].speed = 1.0f;
			MyAnimation.Play(whichAnim);
			// The grenade leaves the hand at about 83 percent of the clip, i.e. its length divided
			// by 1.2.
			yield return new WaitForSeconds((MyAnimation[whichAnim].length)/1.2f);
			MyAudio.PlayOneShot (ShotSound);
			BulletPos = (AimPos.position );
			GameObject CurGrenade  = Instantiate(bullet,handPos.position ,Tr.rotation) as GameObject;
			// The launch velocity is set so the grenade lands on the player's position after
			// reachTime seconds.
			CurGrenade.GetComponent<Rigidbody>().velocity = CalculateVelocity(Player.position);
			
			yield return new WaitForSeconds((MyAnimation[whichAnim].length)/2);
			if(RandAnim == 0 ){
							whichAnim = "idle-1";
						}
						else if(RandAnim == 1){
							whichAnim = "idle-2";
						}
						else
						{
							whichAnim = "idle-3";
						}
						MyAnimation.wrapMode = WrapMode.Loop;
						MyAnimation[whichAnim].speed = 1.0f;
						MyAnimation.CrossFade(whichAnim);
		}
		// Other EnemyType values play nothing and only reach this short wait before the flags
		// clear.
		yield return new WaitForSeconds(.1f);
		FarAttackInProgress = false;
		FarAttack = false;
		
	}
	
	/// <summary>
	/// Solves y = vy·t − ½g·t² for vy at t = reachTime, with constant horizontal speed. Example:
	/// reachTime 1.5, gravity 9.81, target 1 unit below the hand gives vy = −0.67 + 7.36 ≈ 6.69.
	/// </summary>
	Vector3 CalculateVelocity(Vector3 target) {
		Vector3 displacement = target - handPos.position;
		
		float gravity = Physics.gravity.magnitude;
		float velocityY = displacement.y / reachTime + 0.5f * gravity * reachTime;
		
		if (TargetTooClose(target)) {
			// We are so close to the target, that we want to fly only on the Y axis
			return new Vector3(0, velocityY, 0);
		}
		
		return new Vector3(displacement.x / reachTime, velocityY, displacement.z / reachTime);
	}
	
	bool TargetTooClose(Vector3 target) {
  		var tarP = target;
  		// Measures horizontal distance from the enemy's body rather than from the hand, ignoring
  		// height.
  		Vector3 targetXZ = new Vector3(tarP.x ,Tr.position.y,tarP.z);
  		return Vector3.Distance(targetXZ, Tr.position) <= verticalOnlyMin;
	}
	
	IEnumerator PersormCloseAttack () {
			MyAnimation.wrapMode = WrapMode.Once;
			if(!PlayerShotAtMe){
				fireRate = Random.Range(2,4);
			}
			else{
				fireRate = Random.Range(2,3);
			}
			// Replaces the nextFire that Update set, so the cooldown uses the newly drawn
			// fireRate.
			nextFire = Time.time + fireRate;
			
			whichAnim = "action1_kick";
			MyAnimation[whichAnim].speed = 1.0f;
			MyAnimation.CrossFade(whichAnim);
			yield return new WaitForSeconds((MyAnimation[whichAnim].length)/2);
			// Damage is applied at the middle of the kick clip; the player takes 3 through its
			// GotHit message.
			Player.gameObject.SendMessage ("GotHit",3,SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds((MyAnimation[whichAnim].length)/2);
			CloseAttackInProgress = false;
	}
	
	/// <summary>
	/// val is added to accumulated damage; the hit engages an enemy that had not yet noticed the
	/// player.
	/// </summary>
	void GotHit (int val) {
		if(!Dead){
			Health += val;
		}
		if(!PlayerShotAtMe && !PlayerCloseBy){
			PlayerShotAtMe = true;
			DetectedPlayerNow();
		}
		if(Health >= MyHealth && !Dead){
			Dead = true;
			
			PlayDead();
			// Reset so later hits during the one-second destroy delay start from zero.
			Health = 0;
		}
		else{
			// Skips the flinch while attacking so the attack animation is not cut off.
			if(!CloseAttackInProgress && !FarAttackInProgress){
				StartCoroutine(TakeDamage());
			}
		}
	}
	
	IEnumerator TakeDamage () {
		// takingDamage stops overlapping flinches from restarting the clip.
		if(!Dead && !takingDamage){
			takingDamage = true;
			MyAnimation.wrapMode = WrapMode.Once;
			whichAnim = "emoution-2";
			MyAnimation[whichAnim].speed = 1.0f;
			MyAnimation.Play(whichAnim);
			yield return new WaitForSeconds(MyAnimation[whichAnim].length);
			takingDamage = false;
		}
	}
	
	void PlayDead () {
		MyAnimation.wrapMode = WrapMode.Once;
		AudioSource.PlayClipAtPoint (DieSound, Tr.position);
		Player.SendMessage ("CoinCollect",EarnCoinValue,SendMessageOptions.DontRequireReceiver);
		Player.SendMessage ("Kills",SendMessageOptions.DontRequireReceiver);
		MyAnimation.Stop ();
		
		// Deactivating stops the coroutines and Update at once; the ragdoll, coin and pickups
		// spawn at the same pose, with the coin and pickups one unit higher.
		Tr.gameObject.SetActive (false);
		Destroy(transform.gameObject, 1);
		Instantiate(myRagDoll, Tr.position,Tr.rotation);
		Vector3 mybodypos = Tr.position;
		mybodypos.y++;
		Instantiate(Coin, mybodypos,Coin.transform.rotation ); 
		Instantiate(Pickups, mybodypos, Pickups.transform.rotation);
	}
	
	void GameOver () {
		// Setting Dead stops Update; the enemy idles at half speed.
		Dead= true;
		if(RandAnim == 0 ){
							whichAnim = "idle-1";
						}
						else if(RandAnim == 1){
							whichAnim = "idle-2";
						}
						else
						{
							whichAnim = "idle-3";
						}
						MyAnimation.wrapMode = WrapMode.Loop;
						MyAnimation[whichAnim].speed = 0.5f;
						MyAnimation.CrossFade(whichAnim);
						NavStarted = false;
	}
	
	/// <summary>
	/// Engages like CheckForPlayer but without the visibility test; the polling keeps running, yet
	/// its condition fails once PlayerCloseBy is set.
	/// </summary>
	void DetectedPlayerNow () {
		if(!PlayerCloseBy){
			FarAttackTimer = Time.time;
			NavStarted = true;
			PlayerCloseBy = true;
			
			if(!gotSpoted){
				gotSpoted = true;
				Player.gameObject.SendMessage ("SpotZombie",SendMessageOptions.DontRequireReceiver);
				myWarnning.emit = true;
				MyAudio.PlayOneShot (WarningSound);
			}
		}
	}
	/// <summary>
	/// Removes the enemy without rewards and tells the player it was passed.
	/// </summary>
	void Die () {
		Dead = true;
		Player.SendMessage ("PassedMe", SendMessageOptions.DontRequireReceiver);
		Health = 0;
		gameObject.SetActive (false);
	}
	
	void Respawn () {
		PlayerCloseBy =false;
		PlayerShotAtMe = false;
		Dead = false;
		gotSpoted = false;
		FarAttack = false;
		FarAttackInProgress = false;
		CloseAttackInProgress = false;
		takingDamage = false;
		// Cancels before rescheduling so two polling loops cannot run at once; GetCloseFirst,
		// Scene05Stopping and the active state are left unchanged.
		CancelInvoke("CheckForPlayer");
		InvokeRepeating("CheckForPlayer",1,1);
	}
}
