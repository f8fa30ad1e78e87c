/*
 * Drives a boss enemy that stays idle until its renderer becomes visible or it is shot. It then
 * turns toward the player and walks forward, and it mixes timed ranged attacks with melee attacks
 * when the player is in reach. Update chooses between these through shared flags (FarAttack,
 * FarAttackInProgress, CloseAttackInProgress), which the attack coroutines set and clear so that
 * only one attack runs at a time. Damage builds up in Health against MyHealth and feeds an
 * optional health bar. Reaching MyHealth runs PlayDead, whose outcome depends on BossType.
 * Messages to the player use SendMessage with DontRequireReceiver, so missing handlers are
 * ignored.
 */
using UnityEngine;
using System.Collections;
using RootMotion.FinalIK; //rootmotion solver utilities namespace

public class AlienBoss01Mercenary : MonoBehaviour {
	public GameObject myRagDoll;
	/// <summary>
	/// Damage taken so far, not health remaining. It starts at 0 in Start, and the boss dies once
	/// it reaches MyHealth.
	/// </summary>
	public float Health;
	bool Dead;
	Transform Tr;
	public Transform Player;
	Vector3 PlayerPosNoY;
	float dist;
	/// <summary>
	/// Time after which the next melee attack may start. It moves forward by fireRate each time one
	/// begins.
	/// </summary>
	float nextFire = 0f;
	float fireRate = 3f;
	public Transform GunShotMuzzle;
	bool CanShoot;
	public AudioClip ShotSound;
	public GameObject bullet;
	Vector3 bullerPos;
	bool gotSpoted;
	public ParticleEmitter myWarnning;
	public AudioClip WarningSound;
	public AudioClip DieSound;
	public Animation MyAnimation;
	int g;
	string whichAnim;
	int shootrange;
	float DamageRange;
	/// <summary>
	/// Selects the attack and death variants: 1, 2 and 3 have different far attacks, and only 2
	/// skips the ragdoll and the key drop.
	/// </summary>
	public int BossType = 1;

	public int EarnCoinValue;
	
	public  bool AlienBoss = true;
	
	
	public LineRenderer lineRenderer;
	float stopTime;
	
	Vector3 zapNoise = Vector3.zero;
		
	public int DamageValue;
	
	public float smoothTime = 0.3F;
	float yVelocity = .0F;
	float newPosition;

	
	float movetopos;
	float yVelocity2 = .0F;

	/// <summary>
	/// Damage total at which the boss dies. It is also the divisor for the health bar fill.
	/// </summary>
	public float MyHealth;
	public GameObject Pickups;


	float MiniMarineRestTime;
	Vector3 BulletPos;
	RaycastHit hitInfo;
	
	private AudioSource MyAudio;
	public ParticleEmitter MuzzleEmitter;
	
	
	/// <summary>
	/// Set once the boss has noticed the player. Update does nothing until it is true.
	/// </summary>
	bool PlayerCloseBy;
	public Collider MyCollider;
	bool Jumping;
	bool takingDamage;
	bool headingRight;
	
	public float UpPos;
	public float DownloadPos;
	
	public float FlyingSpeed;
	
	NavMeshAgent MyNavMesh;
	
	bool FarAttack;
	/// <summary>
	/// Time.time when the current far-attack wait began. A far attack is armed once
	/// FarAttackRandWait seconds have passed since then.
	/// </summary>
	float FarAttackTimer;
	float FarAttackRandWait;
	
	bool FarAttackInProgress;
	bool CloseAttackInProgress;
	public GameObject Key;
	
	
	public AimIK aimingSystem;
	
	/// <summary>
	/// Set by the first GotHit. After that, CheckForPlayer no longer wakes the boss, and the attack
	/// waits draw from shorter ranges.
	/// </summary>
	bool PlayerShotAtMe;
	
	void Awake () {
    	Player = GameObject.FindWithTag ("Player").GetComponent<Transform>();
	}
	
	public Renderer MyRenderer;
	public AudioClip MonsterSound;

	bool NavStarted;
	
	public float speed;
	public float StoppingDist;
	public GameObject prefab;
	public UIProgressBar CurHealth;
	public Transform AimTrans;
	
	void Start () {
		Tr = transform;
		MuzzleEmitter = GunShotMuzzle.GetComponent<ParticleEmitter>();
		MyAudio = Tr.GetComponent<AudioSource>();
		Health = 0;
		// The integer overload of Random.Range excludes its upper bound, so the melee cooldown is
		// 2 or 3 seconds.
		fireRate = Random.Range(2, 4);
		whichAnim = "Idle";
			MyAnimation.wrapMode = WrapMode.Loop;
			MyAnimation[whichAnim].speed = 1f;
			MyAnimation.CrossFade(whichAnim);
			shootrange = 8;
			DamageRange = 15f;
			headingRight = true;
					// UpPos is the spawn height, and DownloadPos sits 0.8 to 1.2 units above it.
					// Jump switches movetopos between the two.
					movetopos = Tr.position.y + Random.Range(0.8f, 1.2f);
		DownloadPos	= movetopos;
		UpPos	= Tr.position.y;
		
		FarAttackRandWait = Random.Range(1, 2);
		
		// The bar is built only for a boss with a bar prefab. GotHit then uses CurHealth whenever
		// AlienBoss is true.
		if ((prefab != null) && AlienBoss)
		{

			UICamera uiCamera = UICamera.FindCameraForLayer(prefab.layer);

			if (uiCamera != null)
			{
				GameObject go = uiCamera.gameObject;
		

				// Take DPI and HUD scaling into consideration
				UIAnchor anchor = go.GetComponent<UIAnchor>();
				if (anchor != null)
				{
					go = anchor.gameObject;
				}

		

				// Instantiate the progress bar
				GameObject newFromPrefabBar = (GameObject)Instantiate(prefab);
				Transform barTransform = newFromPrefabBar.transform;
				barTransform.parent = go.transform;
				barTransform.localPosition = Vector3.zero;
				barTransform.localRotation = Quaternion.identity;
				barTransform.localScale = Vector3.one; 
				CurHealth = newFromPrefabBar.GetComponent<UIProgressBar>();
				// A full bar. The value is the share of health left and is recomputed in GotHit.
				CurHealth.value = 1f;

				UnitHUD UILink = newFromPrefabBar.GetComponent<UnitHUD>();
				if(UILink != null){
				UILink.target = transform;
				}

			}
			else
			{
				Debug.LogWarning("No camera found for layer " + LayerMask.LayerToName(prefab.layer), gameObject);
			}
		} 
		
		// Polls once a second, starting after one second, until CheckForPlayer finds the boss on
		// screen and cancels itself.
		InvokeRepeating("CheckForPlayer",1,1);
		
		
	}
	
	void DoAJump () {
		StartCoroutine(Jump());
	}
	
	/// <summary>
	/// Sets movetopos to DownloadPos for the first half of the jump animation, then back to UpPos.
	/// </summary>
	IEnumerator Jump () {
			whichAnim = "jump";
			MyAnimation.wrapMode = WrapMode.Once;;
			MyAnimation[whichAnim].speed = 1f;
			MyAnimation.CrossFade(whichAnim);
				movetopos	= DownloadPos;
					yield return new WaitForSeconds(MyAnimation["jump"].length/2);
				movetopos	= UpPos;

	}


	/// <summary>
	/// Every frame after the boss wakes, points the AimIK solver at a spot one unit below the
	/// player's position.
	/// </summary>
	void LateUpdate () {
		if (PlayerCloseBy){
			aimingSystem.solver.IKPosition =  Player.position+ Vector3.up * -1;
		}
	}
	
	
	void CheckForPlayer() {
		// The boss wakes when any camera sees its renderer. The warning effect and the SpotZombie
		// message happen only the first time after spawn or Respawn.
		if(MyRenderer.isVisible && (PlayerCloseBy == false) && (PlayerShotAtMe == false)){
			FarAttackTimer = Time.time;
			NavStarted = true;
			PlayerCloseBy = true;
			if(gotSpoted == false){
				gotSpoted = true;
				Player.gameObject.SendMessage("SpotZombie",SendMessageOptions.DontRequireReceiver);
				
					myWarnning.emit = true;
					GetComponent<AudioSource>().PlayOneShot(WarningSound);
			}
			CancelInvoke("CheckForPlayer");
		}
	}
	
	
	void Update () {
		if(Dead == false && PlayerCloseBy){
		
		
// dist is cached here and read again by PersormCloseAttack at the moment of the hit.
dist = Vector3.Distance(Player.position, Tr.position);
		
		PlayerPosNoY = Player.position;
		PlayerPosNoY.y = Tr.position.y;
		
		
		// Aims one unit below the player and flattens the direction, so the boss only turns about
		// its vertical axis, at up to 120 degrees per second.
		Vector3 lookPos =  Player.position+ Vector3.up * -1 - Tr.position;
			lookPos.y = 0;
			var rotation = Quaternion.LookRotation(lookPos);
			Tr.rotation = Quaternion.RotateTowards(Tr.rotation, rotation, Time.deltaTime * 120);
		
		

		
if (Dead == false) {
				Vector3 dir = Player.position - Tr.position;
			dir.z += 1;
			
			// Arms a far attack when the wait has passed, no far attack is pending or running, and
			// the player is within 11 units. The next wait is drawn here, and the attack
			// coroutines draw it again.
			if(((Time.time - FarAttackTimer) > FarAttackRandWait) && FarAttack == false && FarAttackInProgress == false && dist < 11){
					FarAttack = true;
					FarAttackTimer = Time.time;
					if(PlayerShotAtMe ==false)
					{
						FarAttackRandWait = Random.Range(2, 4);
					}else{
						FarAttackRandWait = Random.Range(2, 3);
					}
			}
			
				// Melee reach adds 0.5 to StoppingDist. For example, a StoppingDist of 2 means the
				// boss stops and strikes within 2.5 units.
				if (dist <= StoppingDist+0.5f) {
					if(aimingSystem.enabled){
						aimingSystem.Disable();
					}

				// Starts a melee attack at most once per fireRate seconds. Between attacks the
				// boss idles, unless a melee attack is still playing.
				if (Time.time > nextFire) {
					nextFire = Time.time + fireRate;
					NavStarted = false;
					CloseAttackInProgress = true;
					StartCoroutine(PersormCloseAttack());
					} else {
						if(CloseAttackInProgress==false){
						whichAnim = "Idle";
						MyAnimation.wrapMode = WrapMode.Loop;
						MyAnimation[whichAnim].speed = 1f;
						MyAnimation.CrossFade(whichAnim);
					}
				}

			} else { 
				// Out of reach and with no attack queued, the boss walks along its own forward
				// axis, which the turn above keeps facing the player.
				if(FarAttack == false && CloseAttackInProgress== false){
					
					
					
					if(aimingSystem.enabled){
						aimingSystem.Disable();
					}
					whichAnim = "move_loop";
					MyAnimation.wrapMode = WrapMode.Loop;
						MyAnimation[whichAnim].speed = 1f;
						MyAnimation.CrossFade(whichAnim);
						
						Tr.Translate(Vector3.forward * Time.deltaTime * speed);
					
				}else{
					// Starts the queued far attack only when no attack is running. The aim IK is
					// enabled for it and turned off again by the walking or melee branch.
					if(FarAttack == 	true && (CloseAttackInProgress==false) &&  (FarAttackInProgress==false)){
						
						NavStarted = false;
						
						FarAttackInProgress = true;
						
						aimingSystem.enabled = true;
						StartCoroutine(PerformFarAttack());
						
					}
					
					
					// While an attack is pending, the turn is applied a second time in the same
					// frame, so turning can reach 240 degrees per second.
					Tr.rotation = Quaternion.RotateTowards(Tr.rotation, rotation, Time.deltaTime * 120);
				}
			}
		}
		
		// Pins the boss to the z = 0 plane every frame, whatever Translate and the rotation did.
		Tr.position = new Vector3(Tr.position.x, Tr.position.y, 0);
		
		}
		
		
}
	
	/// <summary>
	/// Runs one far attack chosen by BossType, then clears FarAttack and FarAttackInProgress so
	/// Update can arm the next one. A BossType outside 1 to 3 clears them at once.
	/// </summary>
	IEnumerator PerformFarAttack(){
		if(PlayerShotAtMe ==false){
					FarAttackRandWait = Random.Range(1, 2);
				}else{
					FarAttackRandWait = Random.Range(0.5f, 1.5f);
				}
				
				
	
		MyAnimation.wrapMode = WrapMode.Once;
			
			if(BossType==1){
	
							whichAnim = "attack2";
							MyAnimation[whichAnim].speed = 1f;
							MyAnimation.Play(whichAnim);
					
					// The bullet is spawned halfway through the animation. The second half is
					// waited out before the flags clear.
					yield return new WaitForSeconds(MyAnimation[whichAnim].length/2);
					
				
						BulletPos = GunShotMuzzle.position;
						Instantiate(bullet, BulletPos, GunShotMuzzle.rotation);
								yield return new WaitForSeconds(MyAnimation[whichAnim].length/2);
			}else if(BossType==2){
				
				yield return new WaitForSeconds(0.1f);
				
				// Skips the shot if the boss died during the 0.1 second delay.
				if(Dead == false){
						
							whichAnim = "damage2";
							MyAnimation[whichAnim].speed = 1f;
							MyAnimation.Play(whichAnim);
				
						BulletPos = GunShotMuzzle.position;
						Instantiate(bullet, BulletPos, GunShotMuzzle.rotation);
					}	
							yield return new WaitForSeconds(MyAnimation[whichAnim].length);
						
			
		}else if(BossType==3){
				
				
					
							whichAnim = "attack1";
							MyAnimation[whichAnim].speed = 1f;
							MyAnimation.Play(whichAnim);
					
				

							BulletPos = GunShotMuzzle.position;
							// Fires a burst of nine bullets 0.1 seconds apart, each aimed along
							// AimTrans rather than the muzzle. About 0.9 seconds plus the full
							// animation length pass before the attack ends.
							for (int i = 0; i < 9; i++) {
							
								BulletPos = GunShotMuzzle.position;
								Instantiate(bullet, BulletPos, AimTrans.rotation);
								MyAudio.PlayOneShot(ShotSound);
								MuzzleEmitter.Emit();
							
										yield return new WaitForSeconds(0.1f);
								}
				
								yield return new WaitForSeconds(MyAnimation[whichAnim].length);
			}
		
		FarAttackInProgress = false;
		NavStarted = true;
		
		FarAttack = false;
				
	}
	
	
	/// <summary>
	/// Plays a melee animation chosen by BossType and, at its midpoint, sends the player 3 damage
	/// if the player is still in reach.
	/// </summary>
	IEnumerator PersormCloseAttack(){

		MyAnimation.wrapMode = WrapMode.Once;
		
			if(PlayerShotAtMe ==false){
				FarAttackRandWait = Random.Range(1, 2);
			}else{
				FarAttackRandWait = Random.Range(0.5f, 1.5f);
			}

		

		if(BossType == 1){
		
			
			
			whichAnim = "attack1";

		}else if(BossType == 2){
				whichAnim = "attack2";
					MyAudio.PlayOneShot(MonsterSound);
		}
		else if(BossType == 3){
				whichAnim = "attack2";
				
		}

		
		
		
		
		MyAnimation[whichAnim].speed = 1f;
						MyAnimation.CrossFade(whichAnim);

						
						 
						yield return new WaitForSeconds(MyAnimation[whichAnim].length/2);
					 	
						
							// Uses dist from the latest Update, so a player who stepped out of
							// reach during the wind-up is not hit.
							if(dist <= StoppingDist+0.5f){
							
								Player.gameObject.SendMessage("GotHit", 3, SendMessageOptions.DontRequireReceiver);
							
							}
						
						yield return new WaitForSeconds(MyAnimation[whichAnim].length/2);
						
				
						
						
		// Clearing this flag lets Update return to idling or walking, and lets TakeDamage
		// reactions play again.
		CloseAttackInProgress = false;
		NavStarted = true;
		
		
		
		
		
		
	}
	
	
	
	/// <summary>
	/// Adds val to the damage total. The first hit wakes the boss even when it is off screen.
	/// </summary>
	void GotHit (int val){
		if(Dead == false){
			Health = Health+val;
			
			
			if(AlienBoss){
			// The fill is the share of health left. With MyHealth 100 and Health 60, the bar shows
			// 0.4 and turns red. At Health 40 it shows 0.6 and turns yellow, since 40 is above
			// 33.3.
			CurHealth.value = 1f - (Health)/MyHealth;
			
			
			if(Health > (MyHealth / 2)){
					CurHealth.foregroundWidget.color = Color.red;
			}else if(Health > (MyHealth / 3)){
				CurHealth.foregroundWidget.color = Color.yellow;
			}
		}	
		
		}
		
		
		
		
		
		
		if(PlayerShotAtMe == false ){
		PlayerShotAtMe = true;
		
			DetectedPlayerNow();
		}
		
		
		// Death happens once, when the total reaches MyHealth. Health is then set back to zero.
		if(Health >= MyHealth &&  Dead == false){
			Dead = true;
			PlayDead();
			Health = 0;
		}else{
		
		
		// Hit reactions are skipped during attacks, so damage1 never replaces an attack animation.
		if((CloseAttackInProgress == false) && (FarAttackInProgress ==false)  )
		StartCoroutine(TakeDamage());
		
		}
	}
	
	IEnumerator TakeDamage () {
		
		if(Dead == false){
			

			// The takingDamage flag keeps overlapping hits from restarting the reaction until
			// damage1 finishes.
			if(takingDamage == false){
				takingDamage = true;
				
				g = Random.Range(0, 10);
				
			

				

					
				
				
					MyAnimation.wrapMode = WrapMode.Once;
							whichAnim = "damage1";
							MyAnimation[whichAnim].speed = 1f;
							MyAnimation.Play(whichAnim);
						
									yield return new WaitForSeconds(MyAnimation[whichAnim].length);
						
								
									
								
					
				
				
				
				
				
				
				
				
				takingDamage = false;
				
				
				
					
				
			}
		}
		
		
	}
	
	
	/// <summary>
	/// Rewards the player, then handles the body by type. Types other than 2 swap in a ragdoll and
	/// remove the boss after one second. BossType 2 plays a death animation, makes its collider a
	/// trigger and lets SinkDown drop it. Pickups spawn one unit above the boss in both cases.
	/// </summary>
	void PlayDead () {
		MyAnimation.wrapMode = WrapMode.Once;
		
		if(aimingSystem.enabled){
						aimingSystem.Disable();
					}
					
		var ReferencetoAudio = GetComponent<AudioSource>();
			AudioSource.PlayClipAtPoint(DieSound, Tr.position, ReferencetoAudio.volume);
			
			Player.SendMessage("CoinCollect", EarnCoinValue, SendMessageOptions.DontRequireReceiver);
			Player.SendMessage("Kills",SendMessageOptions.DontRequireReceiver);
		if(BossType != 2){
			Player.SendMessage("BossKilled",SendMessageOptions.DontRequireReceiver);
			MyAnimation.Stop();
		}

		
		
		if(BossType != 2){		
						Instantiate(myRagDoll, Tr.position, Tr.rotation);
						
						// The object is deactivated at once, but the rest of PlayDead still runs
						// and spawns the loot.
						Tr.gameObject.SetActive(false);
						Destroy(gameObject,1);
						
		}else{
						MyCollider.isTrigger = true;
				
				MyAnimation.wrapMode = WrapMode.Once;
							whichAnim = "death";
							MyAnimation[whichAnim].speed = 1f;
							MyAnimation.Play(whichAnim);
							
							
							Destroy(gameObject,5);
						
						
							StartCoroutine(SinkDown());
			
		}
		

		Vector3 PickPos = Tr.position;
			PickPos.y = PickPos.y + 1;

		if(BossType != 2){
			Instantiate(Key, PickPos, Key.transform.rotation);
		}
			
			
			Instantiate(Pickups, PickPos, Pickups.transform.rotation);
			
	}
	
	
	/// <summary>
	/// After the death animation, adding a Rigidbody lets gravity pull down the body, whose
	/// collider is now a trigger, before Destroy removes it at five seconds.
	/// </summary>
	IEnumerator SinkDown(){
		
			yield return new WaitForSeconds(MyAnimation[whichAnim].length);
			Tr.gameObject.AddComponent<Rigidbody>();
	}
		
		/// <summary>
		/// Freezes the boss in a slow idle. Marking it dead stops Update and makes GotHit ignore
		/// further damage.
		/// </summary>
		void GameOver(){	
			
				Dead = true;
		
		
		whichAnim = "Idle";
		MyAnimation.wrapMode = WrapMode.Loop;
					MyAnimation[whichAnim].speed = 0.5f;
					MyAnimation.CrossFade(whichAnim);
		
		
		NavStarted = false;
	}
	
	/// <summary>
	/// Wakes the boss straight away when it is shot. On first spotting it also retags the object as
	/// Zombie, which CheckForPlayer does not do.
	/// </summary>
	void DetectedPlayerNow(){
		

	
		if(PlayerCloseBy == false){
			
			
			FarAttackTimer = Time.time;
			
				
	
					movetopos = DownloadPos;
					
			
			
			NavStarted = true;
			PlayerCloseBy = true;
			if(gotSpoted == false){
				gotSpoted = true;
				Player.gameObject.SendMessage("SpotZombie",SendMessageOptions.DontRequireReceiver);
			
					myWarnning.emit = true;
					Tr.gameObject.tag ="Zombie"; 
					GetComponent<AudioSource>().PlayOneShot(WarningSound);
					
					
			}
			
		}
		
	
	}
	
	/// <summary>
	/// Removes the boss without the death rewards and tells the player it was passed.
	/// </summary>
	void Die () {
		Dead = true;
		Player.SendMessage("PassedMe",SendMessageOptions.DontRequireReceiver);
		Health = 0;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Resets the awareness and attack flags so the boss waits to be seen again. CancelInvoke first
	/// keeps two polling schedules from running. Health is not reset here.
	/// </summary>
	void Respawn () { 
		PlayerCloseBy = false;
		PlayerShotAtMe = false;
		Dead = false;
		gotSpoted = false;
		FarAttack = false;
		FarAttackInProgress = false;
		CloseAttackInProgress = false;
		takingDamage = false;
		CancelInvoke("CheckForPlayer");
		InvokeRepeating("CheckForPlayer",1,1);
	}
}
