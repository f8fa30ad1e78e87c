/*
 * Runs an enemy that waits until it is seen or shot, then turns toward the player, walks in along
 * x, and switches between a close kick and a timed gun attack, with Final IK aim solvers pointed
 * at the player. Update picks each frame's action from the flags PlayerCloseBy, FarAttack,
 * FarAttackInProgress and CloseAttackInProgress. The attack coroutines clear their in-progress
 * flags only when their clips end, so Update never starts a second attack on top of one. Damage
 * arrives as GotHit and GotHitShield messages. Health counts up from zero, and PlayDead pays the
 * player and removes the body once Health reaches MyHealth.
 */
using UnityEngine;
using System.Collections;
using RootMotion.FinalIK;



public class MarineShooterwithTwoKI : MonoBehaviour {


	public GameObject myRagDoll;

	//Set Zombie Health
	public int Health;
	/// <summary>
	/// Becomes true on death, GameOver or Die, and stops all of Update's logic and further health
	/// gain. Only Respawn clears it.
	/// </summary>
	bool Dead = false;
	Transform Tr;
	public Transform Player; // reference to the player's Transform
	Vector3 PlayerPosNoY;

	/// <summary>
	/// Only the absolute x gap is kept, so depth and height never count toward walking or kick
	/// range.
	/// </summary>
	float dist;// Distance toward the player
	/// <summary>
	/// Signed: positive when the player stands above the enemy.
	/// </summary>
	float distY;// Distance toward the player

	/// <summary>
	/// Game time after which the next kick may start. It is set to Time.time plus fireRate when a
	/// kick begins.
	/// </summary>
	float nextFire;// Pevent to Hit rate is Very fast

	public ParticleEmitter GunShotMuzzle;
	bool CanShoot;
	public AudioClip ShotSound;
	public GameObject bullet;
	Vector3 bullerPos;
	
	bool gotSpoted;
	public ParticleEmitter myWarnning;
	public AudioClip WarningSound;	public AudioClip DieSound;
	 public Animation MyAnimation;
	int g;

	/// <summary>
	/// Rerolled in Start and by every attack. Random.Range with integer bounds excludes the
	/// maximum, so Range(2, 4) yields 2 or 3 seconds.
	/// </summary>
	private float fireRate = 3f;
	private Vector3 zapNoise = Vector3.zero;

	private string whichAnim;
	private int shootrange;
	private float DamageRange;
	public int EarnCoinValue;
	public LineRenderer lineRenderer;
	float stopTime;
	public int DamageValue = 0;
	float yVelocity = 0.0f;
	public float smoothTime = 0.3f;
	float newPosition;
	 float movetopos;

	float yVelocity2 = 0.0f;


	public int MyHealth;
	public GameObject Pickups;

	/// <summary>
	/// Type 1 uses the humanoid clips, the kick and the ragdoll. Type 2 uses the "shotgunburst" and
	/// "destroyed" clips. Start stops the animation for any type other than 1.
	/// </summary>
	public int EnemyType = 1;  // Type 1 
	float MiniMarineRestTime;
	Vector3 BulletPos;
	RaycastHit hitInfo;

	bool PlayerCloseBy = false;
	bool Jumping;
	bool takingDamage = false;
	bool headingRight;

	Quaternion UpPos;
	Quaternion DownPos;


	public float FlyingSpeed;
	bool FarAttack;
	/// <summary>
	/// Time the current far-attack wait started: detection time at first, then the moment each far
	/// attack was scheduled.
	/// </summary>
	float FarAttackTimer;
	/// <summary>
	/// Seconds to wait after FarAttackTimer before the next far attack. Range(1, 2) in Start always
	/// gives 1.
	/// </summary>
	float FarAttackRandWait;
	bool FarAttackInProgress;
	bool CloseAttackInProgress;
	public GameObject Coin;

	public AimIK aimingSystem;
	public AimIK aimingSystem2;
	/// <summary>
	/// Set when damage arrives before the enemy has noticed the player. It shortens the random part
	/// of the attack gaps and blocks CheckForPlayer.
	/// </summary>
	bool PlayerShotAtMe;
	int RandAnim;
	public Transform AimPos;
	SkinnedMeshRenderer MyRenderer;
	public Transform handPos;
	public float farAttackRate = 5f;

	bool NavStarted;
	public GameObject MyShield;
	public Collider MyShieldCollider;
	public int ShieldDamage = 0;
	public int ShieldStrenth;
	public GameObject ShieldDamageEffect;
	public bool UseNavMesh = true;
	AudioSource MyAudio;
	/// <summary>
	/// Flight time used by CalculateVelocity to reach its target.
	/// </summary>
	public float reachTime = 1.5f;
	public float verticalOnlyMin = 0.5f;
	public float speed;
	public float StoppingDist;
  

	void Awake(){
		// The scene needs an object tagged Player. Without one, GetComponent is called on null and
		// throws.
		Player = GameObject.FindWithTag ("Player").GetComponent<Transform> ();
	}

	void Start () {
		Tr = transform;
		MyAudio = Tr.GetComponent<AudioSource>();
		MyRenderer =  Tr.GetComponentInChildren<SkinnedMeshRenderer>();
		BulletPos = Tr.position + Vector3.up * 1;
		
		// Health counts damage taken upward from zero; it does not count down.
		Health = 0;
		fireRate = Random.Range(2, 4);
		MyAnimation = GetComponent("Animation") as Animation;
		
		
		// Picks one of three idle clips (0..2), which the enemy reuses every time it idles.
		RandAnim = Random.Range(0, 3);

		if (EnemyType == 1) {

			if (RandAnim  == 0){
				whichAnim = "idle_01";
			}
			else if (RandAnim  == 1){
				whichAnim = "idle_02";
			}
			else{
				whichAnim = "idle_03";
			}


			MyAnimation.wrapMode = WrapMode.Loop;
			MyAnimation[whichAnim].speed = 1;
			MyAnimation.CrossFade(whichAnim);
		} else {
			MyAnimation.Stop();
		}
		
		shootrange = 8;
		DamageRange = 15;
		
		
		headingRight = true;
		movetopos = Tr.position.y + Random.Range(0.8f, 1.2f);
		
		FarAttackRandWait = Random.Range(1, 2);
		
		// In Scene05 the enemy is alerted at once without any visibility test. Elsewhere
		// CheckForPlayer polls once a second, starting after one second.
		if (Application.loadedLevelName == "Scene05")
		{
			
						FarAttackTimer = Time.time;
						NavStarted = true;
						PlayerCloseBy = true;
						if (!gotSpoted) {
							gotSpoted = true;
							Player.gameObject.SendMessage("SpotZombie", SendMessageOptions.DontRequireReceiver);
							myWarnning.emit = true;
							MyAudio.PlayOneShot(WarningSound);
						}
		}else{
					InvokeRepeating("CheckForPlayer", 1f, 1);
		}
	}
	
	
	
	
	
	
	void DoAJump()
	{
		StartCoroutine(Jump());
	}
	
	
	
	/// <summary>
	/// Plays the jump clip once. The wait at the end has no step after it.
	/// </summary>
	IEnumerator Jump()
	{
		
		whichAnim = "jump";
		MyAnimation.wrapMode = WrapMode.Once;
		MyAnimation[whichAnim].speed = 1;
		MyAnimation.CrossFade(whichAnim);
		yield return new WaitForSeconds(MyAnimation["jump"].length / 2);
	}
	
	
	
	/// <summary>
	/// Retargets both aim solvers at the player each frame while alerted. Type 1 aims one unit
	/// below the player's position.
	/// </summary>
	void LateUpdate()
	{
		if (PlayerCloseBy)
		{
			
			if (EnemyType == 1) {
				aimingSystem. solver. IKPosition = Player.position + Vector3.up * -1;
				aimingSystem2. solver. IKPosition = Player.position + Vector3.up * -1;
			}else{
				aimingSystem. solver. IKPosition = Player.position;
				aimingSystem2. solver. IKPosition = Player.position;
			}
		}
	}
	
	/// <summary>
	/// Alerts the enemy the first time its mesh is visible to a camera, unless a hit has already
	/// alerted it. It runs the same alert steps as DetectedPlayerNow, then stops its own polling.
	/// </summary>
	void CheckForPlayer()
			{
		if (MyRenderer.isVisible == true && PlayerCloseBy == false && !PlayerShotAtMe)
				{
					FarAttackTimer = Time.time;
					NavStarted = true;
					PlayerCloseBy = true;
					if (!gotSpoted) {
						gotSpoted = true;
						Player.gameObject.SendMessage("SpotZombie", SendMessageOptions.DontRequireReceiver);
						myWarnning.emit = true;
						MyAudio.PlayOneShot(WarningSound);
					}
			CancelInvoke("CheckForPlayer");
				}
			}
	
	
	void Update()
	{
		if (PlayerCloseBy && !Dead)
		{
			//Measure distance of player and Zombie
			dist = Mathf.Abs(Player.position.x - Tr.position.x);
			distY = Player.position.y - Tr.position.y;
			PlayerPosNoY = Player.position;
			PlayerPosNoY.y = Tr.position.y;
			
			
			
			
			// The target sits one unit below the player, and y is zeroed so that only yaw changes.
			// RotateTowards caps turning at 120 degrees per second.
			Vector3 Targ = Player.position + Vector3.up * -1.0f - Tr.position;
			
			
			
			Targ.y = 0; 
			var targetPoisition = Quaternion.LookRotation( Targ );
			Tr.rotation = Quaternion.RotateTowards( Tr.rotation, targetPoisition, Time.deltaTime * 120.0f );
			
			if (Dead == false){
				Vector3 localTarget =Player.position - Tr.position;
				localTarget.z = localTarget.z + 1;
				
				
				// The kick zone (type 1 only) is within 1.5 units on x, with the player between
				// 1.5 below and 0.5 above. For example, dist 1.2 and distY 0.3 kicks once nextFire
				// has passed.
				if (dist <= 1.5f  && distY < 0.5f && distY > -1.5f && EnemyType == 1)
				{
					FarAttack = false;
					NavStarted = false;
					// With fireRate 3, a kick at t=10 blocks the next one until t=13. In between,
					// the enemy idles unless a kick is still playing.
					if (Time.time > nextFire) {
						nextFire = Time.time + fireRate;
						
						if (aimingSystem.enabled)
							aimingSystem.Disable ();
						
						
						CloseAttackInProgress = true;
						StartCoroutine(PersormCloseAttack());
					}
					else if (CloseAttackInProgress ==  false){
						
						if (EnemyType == 1) {
							if (RandAnim == 0){
								whichAnim = "idle_01";
							}
							else if (RandAnim == 1){
								whichAnim = "idle_02";
							}
							else{
								whichAnim = "idle_03";
							}
							
							if (MyShield.activeSelf)
								aimingSystem2. enabled = true ;
							
							
							MyAnimation.wrapMode = WrapMode.Loop;
							MyAnimation[whichAnim].speed = 1;
							MyAnimation.CrossFade(whichAnim);
						}
						else{
							MyAnimation.Stop();
						}
					}
					
				}
				
				
				
				// Schedules a far attack once the wait has elapsed and the player is within 11 on
				// x. Later waits are farAttackRate plus 2 or 3 (or plus 2 after being shot at), so
				// farAttackRate 5 gives 7 or 8 seconds, counted from scheduling.
				if (Time.time - FarAttackTimer > FarAttackRandWait && FarAttack == false  && FarAttackInProgress == false && dist < 11)
				{
					FarAttack = true;
					FarAttackTimer = Time.time;
					FarAttackRandWait = farAttackRate;
					
					if (!PlayerShotAtMe){
						FarAttackRandWait = FarAttackRandWait + Random.Range(2, 4);
					}
					else{
						FarAttackRandWait  = FarAttackRandWait + Random.Range(2, 3);
					}
					
				}
				
				
				
				
				
				// Walking happens only when no attack is pending or running. If UseNavMesh is
				// false, the else branch runs every frame instead.
				if (FarAttack == false && CloseAttackInProgress == false && FarAttackInProgress == false && UseNavMesh == true)
				{						
					
					if (NavStarted == false)
					{
						NavStarted = true;
					}
					
					// Approach stops once the x gap is at or below StoppingDist. From then on the
					// enemy idles in place (type 1) or freezes its animation.
					if (dist > StoppingDist)
					{
						
						if (EnemyType == 1) {
								
									whichAnim = "walk";
							
							if (MyShield.activeSelf)
								aimingSystem2. enabled = true ;
							
							
							if (aimingSystem.enabled)
								aimingSystem.Disable ();
							
							
									}else{
										whichAnim = "walking";
							
							
							if (aimingSystem.enabled)
								aimingSystem.Disable ();
							
							
							if (aimingSystem2.enabled)
								aimingSystem2.Disable ();
							
							
							
									}
							
							
						
						MyAnimation.wrapMode = WrapMode.Loop;
						MyAnimation[whichAnim].speed = 1;
						MyAnimation.CrossFade(whichAnim);
						
						
						// Moves along local forward at speed units per second. Since the rotation
						// above faces the player, this closes the distance.
						Tr.Translate(Vector3.forward * Time.deltaTime * speed);
							
						}
						else{
							
							
							NavStarted = false;
							if (EnemyType == 1) {
								
								if (RandAnim == 0){
									whichAnim = "idle_01";
								}
								else if (RandAnim == 1){
									whichAnim = "idle_02";
								}
								else{
									whichAnim = "idle_03";
								}
								
								if (MyShield.activeSelf)
									aimingSystem2. enabled = true ;
								
								
								MyAnimation.wrapMode = WrapMode.Loop;
								MyAnimation[whichAnim].speed = 1;
								MyAnimation.CrossFade(whichAnim);
							}
							else{
								MyAnimation.Stop();
							}
							
						}
				}
			else{
				// Starts the far-attack coroutine once and sets FarAttackInProgress so that later
				// frames do not start it again.
				if (FarAttack && CloseAttackInProgress == false && FarAttackInProgress == false)
				{
					FarAttackInProgress = true;
					aimingSystem.enabled = true;
					
					if (EnemyType == 2) {
						aimingSystem2.enabled = true;
					}
					
					
					StartCoroutine(PerformFarAttack());
				}
				
				// Adds a second turn on top of the first, so the enemy can turn up to 200 degrees
				// per second while attacking.
				Tr.rotation = Quaternion.RotateTowards( Tr.rotation, targetPoisition, Time.deltaTime * 80.0f );
				
			}
			
			
		}
		
		// Pins z to 0 while alerted and alive, keeping the enemy on the gameplay plane.
		Tr.position =  new Vector3( Tr.position.x, Tr.position.y, 0 );
		}
	}
	
	/// <summary>
	/// Rerolls fireRate, which affects the next kick gap. It fires, restores the idle or stops the
	/// animation, then clears both far-attack flags so Update can schedule the next one.
	/// </summary>
	IEnumerator PerformFarAttack()
	{
		
		if (!PlayerShotAtMe){
			fireRate = Random.Range(2, 4);
		}
		else{
			fireRate = Random.Range(2, 3);
		}
		
		if (EnemyType == 1) 
		{
			
			MyAnimation.wrapMode = WrapMode.Once;
			whichAnim = "shot_shotgun";
			MyAnimation[whichAnim].speed = 1;
			MyAnimation.Play(whichAnim);
			
			yield return new WaitForSeconds(MyAnimation[whichAnim].length / 2);
			
			MyAudio.PlayOneShot(ShotSound);
			GunShotMuzzle.Emit();
			BulletPos = AimPos. position;

			// The bullet spawns at the muzzle but takes AimPos's rotation, which follows the IK
			// aim.
			Instantiate(bullet, GunShotMuzzle.transform.position, AimPos.rotation);
			
			yield return new WaitForSeconds(MyAnimation[whichAnim].length / 2);
			
			
			if (RandAnim == 0){
				whichAnim = "idle_01";
			}
			else if (RandAnim == 1){
				whichAnim = "idle_02";
			}
			else{
				whichAnim = "idle_03";
			}
			
			
			MyAnimation.wrapMode = WrapMode.Loop;
			MyAnimation[whichAnim].speed = 1;
			MyAnimation.CrossFade(whichAnim);
			if (MyShield.activeSelf)
				aimingSystem2. enabled = true ;
			
			
			
		} else if (EnemyType == 2) {
			MyAnimation.wrapMode = WrapMode.Once;
			whichAnim = "shotgunburst";
			MyAnimation[whichAnim].speed = 1;
			MyAnimation.Play(whichAnim);
			
			// After a third of the clip, up to 8 bullets leave 0.1 s apart. Each shot checks Dead,
			// so death mid-burst ends the shooting.
			yield return new WaitForSeconds(MyAnimation[whichAnim].length / 3);
			
			if (!Dead)
			{
			for (int i = 0; i < 8; ++i) {
				if (!Dead)
				{
					BulletPos = handPos.position;
					MyAudio.PlayOneShot (ShotSound);
					GunShotMuzzle.Emit ();

					if (!Dead)
						Instantiate(bullet,GunShotMuzzle.transform.position, handPos.rotation);
					
					yield return new WaitForSeconds (0.1f);
				}
			}
			}
			// Waits a full clip length more before stopping the animation and both solvers. A type
			// 2 attack therefore lasts about length/3 + 0.8 + length + 0.1 seconds.
			yield return new WaitForSeconds(MyAnimation[whichAnim].length);
			MyAnimation.Stop();
			aimingSystem.enabled = false;
			aimingSystem2.enabled = false;
		}
		
		
		
		
		yield return new WaitForSeconds(0.1f);
		FarAttackInProgress = false;
		FarAttack = false;
		
	}
	
	/// <summary>
	/// Ballistic launch from handPos that arrives after reachTime under gravity, with vy = dy/t +
	/// g·t/2. For dy 1, t 1.5 and g 9.81: 0.667 + 7.36 ≈ 8.02.
	/// </summary>
	Vector3 CalculateVelocity(Vector3 target)
	{
		Vector3 distance = target - handPos.position;
		
		float gravity = Physics.gravity.magnitude;
		
		float yVel = distance.y / reachTime + 0.5f * gravity * reachTime;
		
		if (TargetTooClose(target))
			return new Vector3(0, yVel, 0);
		
		return new Vector3(distance.x / reachTime, yVel, distance.z / reachTime);
	}
	
	
	/// <summary>
	/// Measures only the horizontal gap, by lifting the target to the enemy's height. With
	/// verticalOnlyMin 0.5, a target 0.4 units away counts as too close, and only vertical velocity
	/// is returned.
	/// </summary>
	bool TargetTooClose(Vector3 target)
	{
		Vector3 targetVec = target;
		
		Vector3 source = new Vector3(targetVec.x, Tr.position.y, targetVec.z);
		
		float dist = Vector3.Distance(source, Tr.position);
		
		return dist <= verticalOnlyMin;
	}
	
	
	
	
	
	/// <summary>
	/// nextFire was already set from the old fireRate, so the value rerolled here applies to the
	/// following kick. The player receives 3 damage halfway through the clip, and the flag clears
	/// at the end.
	/// </summary>
	IEnumerator PersormCloseAttack()
	{
		MyAnimation.wrapMode = WrapMode.Once;
		
		if (!PlayerShotAtMe){
			fireRate = Random.Range(2, 4);
		}
		else{
			fireRate = Random.Range(2, 3);
		}
		
		
		
		whichAnim = "kick";
		MyAnimation[whichAnim].speed = 1;
		MyAnimation.CrossFade(whichAnim);
		
		
		yield return new WaitForSeconds(MyAnimation[whichAnim].length / 2);
		Player.SendMessage("GotHit", 3, SendMessageOptions.DontRequireReceiver);
		
		
		yield return new WaitForSeconds(MyAnimation[whichAnim].length / 2);
		
		
		CloseAttackInProgress = false;
	}
	
	
	/// <summary>
	/// Damage message. A hit before detection alerts the enemy. Example: with MyHealth 10 and hits
	/// of 3, the fourth hit (12) kills. Otherwise a hit reaction plays, but only while no attack is
	/// running.
	/// </summary>
	void GotHit(int val)
	{
			if (!Dead)
				Health += val;
			
			if (!PlayerShotAtMe && !PlayerCloseBy)
			{
				PlayerShotAtMe = true;
				DetectedPlayerNow();
			}
			
			
			if (Health >= MyHealth && !Dead )
			{
				Dead = true;
				PlayDead();
				Health = 0;
			}else if (CloseAttackInProgress == false && FarAttackInProgress == false)
			{
				StartCoroutine(TakeDamage());
			}
		
		}
	
		
		
		
		/// <summary>
		/// The shield breaks when the total exceeds ShieldStrenth, or on any hit after the total
		/// has reached it exactly. With strength 10, hits of 6 give 6 and then 12, which breaks it.
		/// Breaking hides the shield, removes its collider and disables aimingSystem2 after one
		/// second.
		/// </summary>
		public void GotHitShield(int val) {
			
						if (!Dead) {
							if (MyShield.activeSelf) {
								if (ShieldDamage < ShieldStrenth) {
									
									ShieldDamage = ShieldDamage + val;
									
									
									if (ShieldDamage > ShieldStrenth) {
										MyShield.SetActive(false);
										Destroy(MyShieldCollider);
										ShieldDamageEffect.SetActive(true);
										
										
										StartCoroutine(DisableAimingSystem2());
										
									}
								} else {
										MyShield.SetActive(false);
										Destroy(MyShieldCollider);
										ShieldDamageEffect.SetActive(true);
										
										StartCoroutine(DisableAimingSystem2());
								}


								
								
							}
						}
						
					}
					
					
	IEnumerator DisableAimingSystem2()
	{
		yield return new WaitForSeconds(1);
		if (aimingSystem2.enabled)
			aimingSystem2.Disable();
		
	}
	
	/// <summary>
	/// takingDamage stops overlapping hits from restarting the reaction clip before it finishes.
	/// </summary>
	IEnumerator  TakeDamage() {
		
		if (!Dead && takingDamage == false)
		{
		takingDamage = true;
		
		
		MyAnimation.wrapMode = WrapMode.Once;
		
		if (EnemyType == 1) {
			whichAnim = "hit_01";
		} else {
			whichAnim = "damage";
		}
		
		MyAnimation[whichAnim].speed = 1;
			MyAnimation.Play (whichAnim);
			
			
		yield return new WaitForSeconds(MyAnimation[whichAnim].length);
		
			takingDamage = false;
		}
	}
	
	
	/// <summary>
	/// Sends the coin value and a kill to the player. Type 1 swaps to a ragdoll at once and
	/// destroys the inactive original after 1 s. Other types play "destroyed", sink, and are
	/// destroyed after 5 s. Both paths drop Coin and Pickups one unit above the body.
	/// </summary>
	void PlayDead() {
		MyAnimation.wrapMode = WrapMode.Once;
		
		AudioSource.PlayClipAtPoint(DieSound, Tr.position, MyAudio.volume);
		Player.SendMessage("CoinCollect", EarnCoinValue, SendMessageOptions.DontRequireReceiver);
		Player.SendMessage("Kills", SendMessageOptions.DontRequireReceiver);
		
		
		
		
		
		
		if (EnemyType == 1){
			MyAnimation.Stop();
			
			Tr.gameObject.SetActive(false);
			Destroy(gameObject, 1) ;
			
			Instantiate(myRagDoll, Tr.position, Tr.rotation);
			
			
			
			
			
		}else{
			MyAnimation.wrapMode = WrapMode.Once;
			whichAnim = "destroyed";
			
			MyAnimation[whichAnim].speed = 1;
			MyAnimation.Play(whichAnim);
			
			
			Destroy(gameObject,5) ;
			
			
			if (MyShieldCollider != null)
				MyShieldCollider.isTrigger = true;
			ShieldDamageEffect.SetActive(true);

			StartCoroutine(SinkDown());
		}
		
		
		Vector3 CoinY =  Tr.position;
		CoinY.y = CoinY.y + 1;
		
		
		
		
		Instantiate(Coin, CoinY, Coin.transform.rotation) ;
		Instantiate(Pickups, CoinY, Pickups.transform.rotation) ;
		
		
		
	}
	
	/// <summary>
	/// After the death clip, a Rigidbody lets gravity pull the body down until the 5-second Destroy
	/// removes it.
	/// </summary>
	IEnumerator SinkDown() {
	
		yield return new WaitForSeconds(MyAnimation[whichAnim].length );
		
		Tr.gameObject.AddComponent<Rigidbody>();
	}
	
	/// <summary>
	/// Setting Dead freezes all of Update's logic. Type 1 keeps idling at half speed.
	/// </summary>
	void GameOver() {
		Dead = true;
		
		if (EnemyType == 1) {
			if (RandAnim == 0){
				whichAnim = "idle_01";
			}
			else if (RandAnim == 1){
				whichAnim = "idle_02";
			}
			else{
				whichAnim = "idle_03";
			}
			
			
			MyAnimation.wrapMode = WrapMode.Loop;
			MyAnimation[whichAnim].speed = 0.5f;
			MyAnimation.CrossFade(whichAnim);
		}
		else{
			MyAnimation.Stop();
		}
		
		NavStarted = false;
		
	}
	// when player get Hit 
	
	void DetectedPlayerNow()
	{
		// Same alert steps as CheckForPlayer, but polling is not cancelled. Polling then does
		// nothing while PlayerCloseBy stays true.
		if (PlayerCloseBy == false)
		{
			FarAttackTimer = Time.time;
			
			NavStarted = true;
			PlayerCloseBy = true;
			
			if (!gotSpoted) {
				gotSpoted = true;
				Player.gameObject.SendMessage("SpotZombie", SendMessageOptions.DontRequireReceiver);
				myWarnning.emit = true;
				MyAudio.PlayOneShot(WarningSound);
			}
		}
		
	}
	
	
	/// <summary>
	/// Removes the enemy without coins or kill credit and sends PassedMe to the player.
	/// </summary>
	void Die()
	{
		Dead = true;
		Player.SendMessage("PassedMe", SendMessageOptions.DontRequireReceiver);
		Health = 0;
		this.gameObject.SetActive(false);
		
	}
	
	/// <summary>
	/// Restores the unalerted state and re-arms visibility polling. Cancelling first avoids running
	/// two repeating invokes.
	/// </summary>
	void Respawn()
	{
		PlayerCloseBy = false;
		Dead = false;
		gotSpoted = false;
		PlayerShotAtMe = false;
		FarAttack = false;
		FarAttackInProgress = false;
		CloseAttackInProgress = false;
		takingDamage = false;
		CancelInvoke("CheckForPlayer");
		InvokeRepeating("CheckForPlayer", 1f, 1);
	}
	
	
}
