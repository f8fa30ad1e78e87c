/*
 * Ground enemy with three attack styles chosen by EnemyType: 1 turns on a flame object, 2 fires a
 * three-bullet spread, and 3 lobs a grenade on a ballistic arc. It waits until CheckForPlayer sees
 * its mesh on screen, or until GotHit alerts it through DetectedPlayerNow. Both set PlayerCloseBy,
 * which gates Update and IK aiming in LateUpdate. Update faces the player each frame and chooses
 * between a kick at close range, a timed far attack within StoppingDist, and walking or idling.
 * The in-progress flags hold off walking and new far attacks while an attack coroutine runs, and
 * Respawn clears them and restarts the polling.
 */
using UnityEngine;
using System.Collections;
using RootMotion.FinalIK;

public class MarineShooterFlamewithKI : MonoBehaviour {
	
	
    private float fireRate = 3;

	Vector3 zapNoise = Vector3.zero;  
	
	public float smoothTime = 0.3f;
	
	
	public GameObject myRagDoll;

	/// <summary>
	/// Counts damage taken so far, rising from 0 toward MyHealth.
	/// </summary>
	public int Health = 0;  

	bool Dead=false;

	Transform Tr;

	public Transform Player;
	
	Vector3 PlayerPosNoY;
	
	float dist;
	
	float distY;
	
	private float nextFire = 0;
	
	public ParticleEmitter GunShotMuzzle;
	
	bool CanShoot;
	
	public AudioClip ShotSound;

	public GameObject bullet;

	Vector3 bullerPos;

	bool gotSpoted=false;
	
	public ParticleEmitter myWarnning;
	
	public AudioClip WarningSound;
	
	public AudioClip DieSound;
	
	public Animation MyAnimation;
	
	int g=0;
	
	string whichAnim;
	
	int shootrange;
	
	float DamageRange;
	
	public int EarnCoinValue;
	
	void  Awake (){

		Player = GameObject.FindWithTag("Player").GetComponent<Transform>();
	}

	

	
	public LineRenderer lineRenderer;
	float stopTime;

	public int DamageValue;
	
	float yVelocity = 0.0F;
	
	float newPosition = 0.0F;
	
	float movetopos=0.0f;

	float yVelocity2 = 0.0F;
	
	public int MyHealth;
	
	public GameObject Pickups;

	public bool UseNavMesh=true;
	
	public int EnemyType=1;	// 1 == flamer , 2 = rifleman , 3 = grenadelunchergunner
	
	Vector3 NewDist;
	
	float MiniMarineRestTime;
	
	private  Vector3 BulletPos;
	
	RaycastHit hitInfo;
	SkinnedMeshRenderer MyRenderer;
	
	public Transform handPos;
	
	bool PlayerCloseBy;
	
	bool Jumping;
	
	bool takingDamage;
	
	bool headingRight;
	
	Quaternion UpPos;
	
	Quaternion DownPos;
	
	public float FlyingSpeed;
	
	int RandAnim;
	
	void Start (){
		
		Tr=transform;
		
		MyRenderer=Tr.GetComponentInChildren<SkinnedMeshRenderer>();
		
		BulletPos =Tr.position+Vector3.up*1;
		
		headingRight=true;
		
		Health=0;
		
		// Integer Random.Range, so kicks are 2 or 3 seconds apart.
		fireRate=Random.Range(2,4);
		
		movetopos= Tr.position.y+ Random.Range(0.8f,1.2f);
		
		MyAnimation= GetComponent("Animation") as Animation;
		
		RandAnim=Random.Range(0,3);
		
		if(RandAnim==0){
			
			whichAnim="idle_01";
		}
		else if(RandAnim==1){
			
			whichAnim="idle_02";
			
		}
		else{
			
			whichAnim="idle_03";
			
		}
		
		MyAnimation.wrapMode=WrapMode.Loop;
		
		MyAnimation[whichAnim].speed=1;
		
		MyAnimation.CrossFade(whichAnim);
		
		shootrange=8;
		
		DamageRange=15;

		// Integer range, so the first far attack comes 1 second after the player is detected.
		FarAttackRandWait=Random.Range(1,2);
		
		InvokeRepeating("CheckForPlayer",1,1);
		
	}
	
	
	
	
	/// <summary>
	/// Starts the Jump coroutine, which plays the jump clip once.
	/// </summary>
	void DoAJump(){
		
		StartCoroutine("Jump");
		
	}
	
	IEnumerator Jump(){
		
		whichAnim="jump";
		
		MyAnimation.wrapMode=WrapMode.Once;
		
		MyAnimation[whichAnim].speed=1;
		
		MyAnimation.CrossFade(whichAnim);
		
		yield return  new WaitForSeconds(MyAnimation["jump"].length/2);
	
	}
	
	
	public AimIK aimingSystem;

	void  LateUpdate (){
		
		
		if(PlayerCloseBy){
			
			// The aim point is one unit below the player and is refreshed after Update each frame.
			aimingSystem.solver.IKPosition=Player.position+Vector3.up*-1;
			
			
		}
		
	}
	
	float FarAttackTimer;
	
	float FarAttackRandWait;
	
	void CheckForPlayer(){
		
		// Detects the player once this enemy's mesh is rendered. gotSpoted limits the SpotZombie
		// message, warning particles and sound to once per life.
		if(MyRenderer.isVisible && !PlayerCloseBy && !PlayerShotAtMe  ){
			
			FarAttackTimer=Time.time;
			
			NavStarted=true;

			PlayerCloseBy=true;
			if(!gotSpoted){
				gotSpoted=true;
			
				Player.gameObject.SendMessage("SpotZombie", SendMessageOptions.DontRequireReceiver);
			
				myWarnning.emit=true;
				GetComponent<AudioSource>().PlayOneShot(WarningSound);
			}
			
			CancelInvoke("CheckForPlayer");
		}
	}



	public float speed;
	
	bool FarAttack;
	
	bool CloseAttackInProgress;

	bool PlayerShotAtMe;
	
	
	public float StoppingDist;

	bool FarAttackInProgress;
	
	
	
	void  Update (){
		
		if(!Dead && PlayerCloseBy){
			
			// Only the horizontal gap counts for range. distY is positive when the player is
			// above.
			dist = Mathf.Abs(Player.position.x - Tr.position.x);
			
			distY= Player.position.y-Tr.position.y;
			
			PlayerPosNoY = Player.position;
			
			PlayerPosNoY.y = Tr.position.y;
			

			
			Vector3 dirPlayer =(Player.position + (Vector3.up * -1))- Tr.position;
			// Dropping y limits the turn to yaw, so the enemy stays upright.
			dirPlayer.y=0;
 
    		 Quaternion newRotation = Quaternion.LookRotation(dirPlayer);
			 Tr.rotation = Quaternion.RotateTowards(Tr.rotation, newRotation, Time.deltaTime* 120);

			
			if(!Dead){
			
			Vector3 dirNoY = Player.position-Tr.position;
			dirNoY.z+=1;
			
			
			// perform a close attack
			if(dist<3 && EnemyType!=1 && distY<0.5f && distY >-1.5f){
				
				// Kick range is within 3 units horizontally, with the player between 1.5 below and
				// 0.5 above. Flamers (type 1) never kick. Aiming is switched off for the kick.
				NavStarted=false;
				
				if(aimingSystem.enabled){
					aimingSystem.Disable();
				}
				
				if(Time.time > nextFire){
					
					// The next kick time is reserved before the coroutine starts, so later frames
					// wait out fireRate.
					nextFire = Time.time + fireRate;
					CloseAttackInProgress=true;
					StartCoroutine("PersormCloseAttack");
				}
				else{
					
					// Between kicks the enemy falls back to its idle loop, unless a kick is still
					// playing.
					if(!CloseAttackInProgress){
						
				MyAnimation.wrapMode=WrapMode.Loop;
		
				 	if(EnemyType==1){
				 		
				 		MyFlame.SetActive(false);
				 	}
				 	
				if(RandAnim==0){
			
					whichAnim="idle_01";
				}
				else if(RandAnim==1){
			
					whichAnim="idle_02";
			
				}
				else{
			
					whichAnim="idle_03";
			
				}
		
					MyAnimation[whichAnim].speed=1;
		
					MyAnimation.CrossFade(whichAnim);
					
					}
					
					
				}
				
			}
			
			
			// Far-attack timer. Example: with farAttackRate 5 and a roll of 3, the next attack is
			// due 8 seconds after this one is scheduled. Once the player has hit the enemy the
			// roll is 2, giving 7.
			if(Time.time - FarAttackTimer>FarAttackRandWait && !FarAttack && !FarAttackInProgress && dist<StoppingDist){
				
				FarAttack=true;
				
				FarAttackTimer=Time.time;
				
				FarAttackRandWait=farAttackRate;
				
			if(!PlayerShotAtMe){ 
				
			FarAttackRandWait+=Random.Range(2,4);
			
			}else{
				
				FarAttackRandWait+=Random.Range(2,3);
				
			}
			
				
			}
			
		
			// No attack is pending. If aiming is still on, this frame only switches it off.
			// Otherwise the enemy walks forward along its facing at speed while farther than
			// StoppingDist, and stands in its idle loop when closer.
			if(!FarAttack && !CloseAttackInProgress && !FarAttackInProgress && UseNavMesh){
				
				if(!NavStarted){
					
					NavStarted=true;
				}
				
				
				if(EnemyType==1){
					
					MyFlame.SetActive(false);
				}
				 
				if(aimingSystem.enabled){
					
					aimingSystem.Disable();
					
					
				}else if(dist>StoppingDist){
					whichAnim="walk";
				
				MyAnimation.wrapMode=WrapMode.Loop;	
				 	MyAnimation[whichAnim].speed=1;
				 	MyAnimation.CrossFade(whichAnim);
				 	
				 	Tr.Translate(Vector3.forward*Time.deltaTime*speed);
				}else{
					
					if(EnemyType==1){
						
						MyFlame.SetActive(false);
					}
					
					NavStarted=false;
					
					
					if(RandAnim==0){
			
					whichAnim="idle_01";
				}
				else if(RandAnim==1){
			
					whichAnim="idle_02";
			
				}
				else{
			
					whichAnim="idle_03";
			
				}
		
		MyAnimation.wrapMode=WrapMode.Loop;
		
		MyAnimation[whichAnim].speed=1;
		
		MyAnimation.CrossFade(whichAnim);
					
					
				}
				 
				
			}
			else{
				
				
				// Starts the scheduled far attack with IK aiming on. The RotateTowards below adds
				// 80 degrees per second to the 120 already applied this frame.
				if(FarAttack && !CloseAttackInProgress && !FarAttackInProgress){
				
				NavStarted=false;
				
				FarAttackInProgress=true;
				
				aimingSystem.enabled=true;
				
				StartCoroutine("PerformFarAttack");
				}

				Tr.rotation = Quaternion.RotateTowards(Tr.rotation, newRotation, Time.deltaTime* 80);	
			}
			
			
			}
			
			// z is pinned to 0 so walking never leaves the play plane.
			Tr.position=new Vector3(Tr.position.x, Tr.position.y, 0);
	
		}
	}

	public GameObject MyFlame;

	/// <summary>
	/// Plays the attack for EnemyType, then returns to the idle loop. The flamer keeps its flame on
	/// for the whole clip. The rifleman fires three bullets halfway through the clip. The grenadier
	/// throws its grenade at 1/1.2 of the clip. Each path ends with a 0.1 second wait and clears
	/// both far-attack flags, so Update can schedule the next attack.
	/// </summary>
	IEnumerator PerformFarAttack(){
		
		if(EnemyType==1){
			
			if(EnemyType==1){
						
						MyFlame.SetActive(true);
						
					}
			
			MyAnimation.wrapMode=WrapMode.Once;
			
			whichAnim="shot_flamethrower";
			MyAnimation[whichAnim].speed=1f;
		
		MyAnimation.Play(whichAnim);
		
		yield return  new WaitForSeconds(MyAnimation[whichAnim].length);
		
		
		if(RandAnim==0){
			
			whichAnim="idle_01";
		}
		else if(RandAnim==1){
			
			whichAnim="idle_02";
			
		}
		else{
			
			whichAnim="idle_03";
			
		}
		
		MyAnimation.wrapMode=WrapMode.Loop;
		
		MyAnimation[whichAnim].speed=1;
		
		MyAnimation.CrossFade(whichAnim);
		
			if(EnemyType==1){
						
						MyFlame.SetActive(false);
						
					}
		
		}
		else if(EnemyType==2){
			
			MyAnimation.wrapMode=WrapMode.Once;
			
			whichAnim="shoot_stand";
			
			
			MyAnimation[whichAnim].speed=1;
		
			MyAnimation.Play(whichAnim);
			
			yield return  new WaitForSeconds(MyAnimation[whichAnim].length /2);
			
			
			GetComponent<AudioSource>().PlayOneShot(ShotSound);
				
				GunShotMuzzle.Emit();
				
				BulletPos = AimPos.position;
						
				// The side bullets turn 5 degrees either way about y, with 1 degree on x and z, to
				// fan out from the aim direction.
				UpPos = AimPos.rotation * Quaternion.Euler(1, 5, 1);
				
				DownPos = AimPos.rotation * Quaternion.Euler(1, -5, 1);

			Instantiate(bullet, GunShotMuzzle.transform.position, AimPos.rotation);
						
			Instantiate(bullet, GunShotMuzzle.transform.position, UpPos);
						
			Instantiate(bullet, GunShotMuzzle.transform.position, DownPos);
				
			
			yield return  new WaitForSeconds(MyAnimation[whichAnim].length/2);
		
			
			if(RandAnim==0){
			
					whichAnim="idle_01";
				}
				else if(RandAnim==1){
			
					whichAnim="idle_02";
			
				}
				else{
			
					whichAnim="idle_03";
			
				}
		
		MyAnimation.wrapMode=WrapMode.Loop;
		
		MyAnimation[whichAnim].speed=1;
		
		MyAnimation.CrossFade(whichAnim);
			
		}
		else if(EnemyType==3){
			
			MyAnimation.wrapMode=WrapMode.Once;
			
			whichAnim="granade";
			
			
			MyAnimation[whichAnim].speed=1;
		
			MyAnimation.Play(whichAnim);
			
			yield return  new WaitForSeconds(MyAnimation[whichAnim].length /1.2f);
			
			
			GetComponent<AudioSource>().PlayOneShot(ShotSound);
				
				GunShotMuzzle.Emit();
				
				BulletPos = AimPos.position;

			// The grenade needs a Rigidbody. Its starting velocity is aimed at the player's
			// current position.
			GameObject CurGrenade= Instantiate(bullet, handPos.position, Tr.rotation) as GameObject;
			CurGrenade.GetComponent<Rigidbody>().velocity=	CalculateVelocity(Player.position);
			
			yield return  new WaitForSeconds(MyAnimation[whichAnim].length /2);
		
			
			if(RandAnim==0){
			
					whichAnim="idle_01";
				}
				else if(RandAnim==1){
			
					whichAnim="idle_02";
			
				}
				else{
			
					whichAnim="idle_03";
			
				}
		
		MyAnimation.wrapMode=WrapMode.Loop;
		
		MyAnimation[whichAnim].speed=1;
		
		MyAnimation.CrossFade(whichAnim);
		
			
		}
		yield  return new WaitForSeconds(0.1f);
		FarAttackInProgress=false;
		FarAttack=false;

	}
	
	public float farAttackRate = 5.0f;
	
    /// <summary>
    /// Launch velocity that reaches target after reachTime seconds under gravity: vertical = dy/t +
    /// g·t/2, horizontal = d/t. Example: t 1.5, g 9.81, dy 0 and dx 6 give (4, 7.36, 0).
    /// </summary>
    Vector3 CalculateVelocity(Vector3 target){
        Vector3 distance = target - handPos.position;

        float gravity = Physics.gravity.magnitude;
        // Formula for velocity--->
        // http://en.wikipedia.org/wiki/Trajectory_of_a_projectile
        float velocityY = distance.y / reachTime + 0.5f * gravity * reachTime;
        // When the target is within verticalOnlyMin horizontally, only the vertical part is kept,
        // so the grenade goes straight up.
        if (TargetTooClose (target)){
			
            return new Vector3 (0, velocityY,0 );
		}
        Vector3 velocity = new Vector3(distance.x / reachTime, velocityY, distance.z / reachTime);
        return velocity;
    }

	public float reachTime = 1.5f;
	public float verticalOnlyMin = 0.5f;
	
	/// <summary>
	/// Measures distance in the enemy's horizontal plane by moving the target to the enemy's
	/// height.
	/// </summary>
	bool TargetTooClose (Vector3 target){
		
		
		Vector3 targetVector = target;
		Vector3 targetPosition = new Vector3(targetVector.x, Tr.position.y, targetVector.z);
		float dist = Vector3.Distance(targetPosition, Tr.position);
		if (dist <=verticalOnlyMin){
			return true;
		}
		else {
			return false;
		}
	}
	
	/// <summary>
	/// Rolls the next interval again (2 or 3 seconds, or 2 once hit). It sends GotHit with 3 damage
	/// to the player halfway through the kick clip and clears CloseAttackInProgress at the end.
	/// </summary>
	IEnumerator PersormCloseAttack(){
		
	MyAnimation.wrapMode=WrapMode.Once;
	
		
		
		
		if(!PlayerShotAtMe){ 
				
				fireRate=Random.Range(2,4);
				
			}
			else{
				
				fireRate=Random.Range(2,3);
				
			}
			
		whichAnim="kick";
		
		MyAnimation[whichAnim].speed=1;
	
		MyAnimation.CrossFade(whichAnim);
		
		yield return  new WaitForSeconds(MyAnimation[whichAnim].length/2);
		
		Player.gameObject.SendMessage("GotHit", 3, SendMessageOptions.DontRequireReceiver);
		
		yield return  new WaitForSeconds(MyAnimation[whichAnim].length /2);
		
		CloseAttackInProgress=false;
		
	}
	
	
	public Transform AimPos;
	
	bool NavStarted;
	
	void  GotHit ( int val ){
		
		
		if(!Dead){
			
			Health += val;  
			
		}
		
		
		// A hit taken before the enemy has noticed the player alerts it.
		if(!PlayerShotAtMe && !PlayerCloseBy){
			
			PlayerShotAtMe=true;
			
			DetectedPlayerNow();
		}
		
		
		if (Health >= MyHealth && !Dead ){
			
			Dead=true;	
			
			PlayDead();
			
			Health=0;
			
		}
		else
		{
			
			// Hit reactions are skipped during attacks, so the attack animation is not replaced.
			if(!CloseAttackInProgress && !FarAttackInProgress){ 
				
				StartCoroutine("TakeDamage");
			}
		}
	}
	
	/// <summary>
	/// Plays hit_01 once. takingDamage ignores further hits until the clip ends.
	/// </summary>
	IEnumerator TakeDamage(){
		
		if(!Dead && !takingDamage){
			
			takingDamage=true;
			
			MyAnimation.wrapMode=WrapMode.Once;
			
			whichAnim="hit_01";
			
			MyAnimation[whichAnim].speed=1f;
			
			MyAnimation.Play(whichAnim);
		
			yield return  new WaitForSeconds(MyAnimation[whichAnim].length);
		
			takingDamage=false;
		}
		
	}
	
	
	// a version of die for ragdolls
	void PlayDead(){
		
		
		MyAnimation.wrapMode=WrapMode.Once;
		
		// PlayClipAtPoint uses its own temporary source, so the sound is not cut off when this
		// object is deactivated.
		AudioSource.PlayClipAtPoint(DieSound, Tr.position, GetComponent<AudioSource>().volume);
							
		Player.SendMessage("CoinCollect",EarnCoinValue, SendMessageOptions.DontRequireReceiver); 
		
		Player.SendMessage("Kills", SendMessageOptions.DontRequireReceiver);  //add a kill to the total kills counter

		
		MyAnimation.Stop();

		// The enemy is deactivated at once and destroyed a second later. The spawns below still
		// run because they follow in this same call.
		Tr.gameObject.SetActive(false);
		
		Destroy(gameObject,1);
	
	Instantiate(myRagDoll,Tr.position,Tr.rotation);
	
	// Coin and pickup drop one unit above the enemy's position.
	Vector3 PlayerPosNoY=Tr.position;
	PlayerPosNoY.y+=1;
	
	Instantiate(Coin,PlayerPosNoY,Coin.transform.rotation);
	
	Instantiate(Pickups,PlayerPosNoY,Pickups.transform.rotation);
	  
	}
	
	/// <summary>
	/// Stops acting and slows the idle loop to half speed.
	/// </summary>
	void  GameOver (){
		
		Dead=true;
		
				if(RandAnim==0){
			
					whichAnim="idle_01";
				}
				else if(RandAnim==1){
			
					whichAnim="idle_02";
			
				}
				else{
			
					whichAnim="idle_03";
			
				}
		
		MyAnimation.wrapMode=WrapMode.Loop;
		
		MyAnimation[whichAnim].speed=.5f;
		
		MyAnimation.CrossFade(whichAnim);
	
		NavStarted=false;
		
	}
	
	void  DetectedPlayerNow (){
		
		
		if(!PlayerCloseBy){
			
			FarAttackTimer=Time.time;
			
			NavStarted=true;

			PlayerCloseBy=true;
			if(!gotSpoted){
				gotSpoted=true;
			
				Player.gameObject.SendMessage("SpotZombie", SendMessageOptions.DontRequireReceiver);
			
				myWarnning.emit=true;
				GetComponent<AudioSource>().PlayOneShot(WarningSound);

			} 
		}
	}
	
	
		
	/// <summary>
	/// Removes the enemy and sends PassedMe instead of the kill rewards.
	/// </summary>
	void  Die (){
	
		Dead=true;
		
		Player.SendMessage("PassedMe", SendMessageOptions.DontRequireReceiver); 
		
		Health=0;  
		
		gameObject.SetActive(false);
		
	}
	
	public GameObject Coin;

	/// <summary>
	/// Restores the undetected state so the enemy can be reused.
	/// </summary>
	void  Respawn (){
		
		PlayerCloseBy=false;
		
		PlayerShotAtMe=false;
		
		Dead=false;
		gotSpoted=false;
		FarAttack=false;
		FarAttackInProgress=false;
		CloseAttackInProgress=false;
		takingDamage=false;
		
		// Cancelling first means only one polling loop runs.
		CancelInvoke("CheckForPlayer");
		InvokeRepeating("CheckForPlayer",1,1);
		
	}
  
}
