/*
 * Flying enemy that hovers near the player's height, turns toward the player and fires bursts when
 * in range. CheckForPlayer polls once a second until the enemy's mesh is on screen, then sets
 * CanAct, which gates IK aiming in LateUpdate and shooting in Update. Update starts the Shoot
 * coroutine on a fireRate timer. When Shoot's raycast does not reach the player, it sets MoveNow,
 * and Update then slides the enemy horizontally toward the player. GotHit adds damage until
 * MyHealth is reached, then spawns a ragdoll, pays coins and removes the enemy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using iRDSMain;
using RootMotion.FinalIK;
 
public class MarineFlyingiShooter : MonoBehaviour {
	
    /// <summary>
    /// Seconds between shot attempts; Start rolls it and every Shoot call rolls it again.
    /// </summary>
    private float fireRate = 3;

	public float detectingDistance = 10.0f;
	
	public ParticleEmitter GunShotMuzzle;

	public GameObject bullet;

	bool Dead=false;
	
	public Transform MyTr;

	public AudioClip ShotSound;
	
	Vector3 bullerPos;
	
	public int EarnCoinValue;
	
	public float adjustFactor=0.5f;
	
	public int DamageValue;
	
	/// <summary>
	/// Damage needed to kill; GotHit compares the accumulated Health against this.
	/// </summary>
	public int MyHealth;

    /// <summary>
    /// Counts damage taken rather than health left: it starts at 0 and grows with each hit.
    /// </summary>
    public int Health = 0;  

	RaycastHit hitInfo;
	
	public Transform Player;

	float dist;
	
	private float nextFire = 0;

	public GameObject myRagDoll;

	/// <summary>
	/// Horizontal distance at which a repositioning move in Update stops.
	/// </summary>
	public int distToPlayer=11;

	public float shootWaitTime=5;
	
	Vector3 relativePos;
	
	bool PlayerShootingAtMe=false;
	
	AudioSource MyAudio;
	
	bool  MoveNow;
	
	void  Awake (){

		Player = GameObject.FindWithTag("Player").GetComponent<Transform>();
	}
	
	
	bool LeftOfPlayer;
	
	bool MoveUp;
	
	bool MoveDown;
	
	float WantedPos;
	
	public MeshRenderer[] ThrutleMaterials;
	
	MeshRenderer MyRenderer;
	
	bool CanAct;
	
	void  Start (){
		
		MyAudio=GetComponent<AudioSource>();
		
		Health=0;
	
		MyRenderer=MyTr.GetComponentInChildren<MeshRenderer>();
	
		// Integer Random.Range excludes the upper bound, so this gives 2 or 3 seconds.
		fireRate=Random.Range(2,4);
		
		MyAnimation= GetComponent("Animation") as Animation;
		
		// Gives 0, 1 or 2, picking one of the three idle loops below.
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
		
		// Polling starts after 1 second and repeats every second until CheckForPlayer cancels it.
		InvokeRepeating("CheckForPlayer",1,1);
	}
	
	void CheckForPlayer(){
		
		
		
		// The enemy stays passive until its mesh is rendered by a camera; after that, polling
		// stops and the audio source starts.
		if(MyRenderer.isVisible && !CanAct){
			
			CanAct=true;
			
			CancelInvoke("CheckForPlayer");
			
			MyAudio.Play();
		}
	}
	

	public AimIK aimingSystem;
	
	public Animation MyAnimation;
	
	int RandAnim;
	
	string whichAnim;
	
	void  LateUpdate (){
		
		
		if(CanAct){
			
			// The aim point sits one unit below the player and is refreshed after Update has moved
			// the enemy this frame.
			aimingSystem.solver.IKPosition=Player.position+Vector3.up*-1;
			
		}
		
	}
	

	

	public Transform GunPoint;
	bool PlayerShotAtMe;
	
	
	void Update (){
		
		// Each frame every thruster gets a random alpha between 0.1 and 1, which makes it flicker.
		for (int i = 0; i < ThrutleMaterials.Length; i++){
			
			Color CurMat = ThrutleMaterials[i].material.color;
			
			CurMat.a =  Random.Range (.1f, 1.0f);
			
			ThrutleMaterials[i].material.color =CurMat;
			
		}
		
		
		if (!Dead){
			
			// Target height is the player's height plus 0, 1 or 2, capped at 5.19.
			WantedPos=Player.position.y+Random.Range(0,3) ;
			
			
			if(WantedPos>5.19f){
			
				WantedPos=5.19f;
			
			}
			
			
			// A Lerp by deltaTime closes only a small part of the gap each frame. z is pinned to 0
			// so the enemy stays on the play plane.
			MyTr.position=new Vector3(MyTr.position.x,Mathf.Lerp(MyTr.position.y, WantedPos, Time.deltaTime),0);
		
			
			if(MyTr.position.x>Player.position.x){
				
				LeftOfPlayer=false;
				
			}
			else{
				
				LeftOfPlayer=true;
				
			}
			
			
			// Shoot sets this when its ray misses the player. Example with distToPlayer 11: the
			// player is at x 0 and the enemy at x 20, so the enemy heads toward x 6 and stops once
			// its x is 11 or less.
			if(MoveNow){ 
				
				if(!LeftOfPlayer){
					
					MyTr.position=new Vector3( Mathf.Lerp(MyTr.position.x, Player.position.x+6, Time.deltaTime),MyTr.position.y,0);
					
					if(MyTr.position.x-distToPlayer<=Player.position.x){
						
						MoveNow=false;
						
						LeftOfPlayer=true;
					}
					
				}else{
					
					MyTr.position=new Vector3( Mathf.Lerp(MyTr.position.x, Player.position.x-6, Time.deltaTime),MyTr.position.y,0);
			
					if(MyTr.position.x+distToPlayer>=Player.position.x){
						
						MoveNow=false;
						LeftOfPlayer=false;
					}
				}
				
				
			}
			
		 Quaternion newRotation2 = Quaternion.LookRotation(Player.position);
		
		// Aim vector to a point adjustFactor units below the player.
		Vector3 dirPlayer =Player.position + (Vector3.up * -adjustFactor)-MyTr.position;
		
		
		
		// A horizontal component between -12 and 12 is pushed out to ±12, e.g. (-3, -2, 0) becomes
		// (-12, -2, 0), so the turn stays shallow when the player is close.
		if(dirPlayer.x>-12 && dirPlayer.x<0){
			
			dirPlayer.x=-12;
			MoveUp=true;
		}
		else{
			
			MoveUp=false;
		}
		
		
		if(dirPlayer.x<12 && dirPlayer.x>0){
			
			dirPlayer.x=12;
			MoveDown=true;
		}
		else{
			
			MoveDown=false;
		}
		
		
		if(dirPlayer.y<-12 && dirPlayer.y<10){
			
			dirPlayer.y=-12;
			MoveUp=true;
		}
		else{
			
			MoveUp=false;
		}
		

				
		
		 Quaternion newRotation = Quaternion.LookRotation(dirPlayer);
			
			// Turns at most 80 degrees per second toward the clamped direction.
			MyTr.rotation = Quaternion.RotateTowards(MyTr.rotation, newRotation, Time.deltaTime* 80);
			
			
			dist = Vector3.Distance(Player.position, MyTr.position);
			
			if (dist < 11 && !Dead && CanAct || PlayerShootingAtMe && dist < 11 && !Dead && CanAct){
				
				if(Time.time > nextFire){
					
					// The next slot is reserved before the coroutine starts, so later frames wait
					// out fireRate.
					nextFire = Time.time + fireRate;
					
					StartCoroutine("Shoot",DamageValue);
				}
				
				
			}
			
		}
		
	}
	
	/// <summary>
	/// Fires only if a 20-unit ray from GunPoint along its forward hits a collider tagged Player.
	/// Otherwise it sets MoveNow and records which side of the player the enemy is on, so Update
	/// repositions it.
	/// </summary>
	IEnumerator Shoot (int val){
		
		if (!Dead ){
			
			
			
			if(!PlayerShotAtMe){
				
				// Next interval: 2 or 3 seconds normally, and 2 once the player has hit this
				// enemy.
				fireRate=Random.Range(2,4);
			}
			else{
				
				fireRate=Random.Range(2,3);
				
			}
			
			if (Physics.Raycast (GunPoint.position,GunPoint.forward, out hitInfo, 20)){
				
				
				print("hitInfo.collider.gameObject.tag "+ hitInfo.collider.gameObject.tag);
				
				Vector3 forward = MyTr.TransformDirection(Vector3.forward) * 40;
				
				Debug.DrawRay(MyTr.position, forward, Color.red);
				
				if(hitInfo.collider.gameObject.tag=="Player"){
					print("i see with raycast player");
					
					
					// A burst of three bullets 0.2 seconds apart, each with sound and muzzle
					// flash.
					int i=0;
			//while player is in front (targeted) fire
					while (i < 3){
						
						
			relativePos = Player.position - MyTr.position;
						
						Instantiate(bullet, GunPoint.position, GunPoint.rotation);
						
						MyAudio.PlayOneShot(ShotSound);
						
						GunShotMuzzle.Emit();
						
						yield return new WaitForSeconds(0.2f);
						
						i++;
					}
					
					
				}else{
					MoveNow=true;
					
					if(MyTr.position.x>Player.position.x){
				
						LeftOfPlayer=false;
				
					}
					else{
				
						LeftOfPlayer=true;
				
					}
					
				}
				
				
			}else{
				
				MoveNow=true;
				
				if(MyTr.position.x>Player.position.x){
				
					LeftOfPlayer=false;
				
				}
				else{
				
					LeftOfPlayer=true;
				
				}
				
				
			}
			
		}
		
		
	}
	
	
	void  GotHit ( int val ){
		
		// The first hit makes later fire intervals shorter.
		PlayerShotAtMe=true;
		
		
		if(!Dead){
			
			Health += val;  
			
		}
		
		
		
		PlayerShootingAtMe=true;
		
		
		// Dead blocks further damage and a second death.
		if (Health >= MyHealth && !Dead ){
			
			
			Dead=true;	
			
			
			// The ragdoll copy spawns at the enemy's pose and is removed after 10 seconds.
			GameObject explodingDummy = Instantiate(myRagDoll,MyTr.position,MyTr.rotation) as GameObject;
			
			

			Health=0;
			
			Player.SendMessage("CoinCollect",EarnCoinValue, SendMessageOptions.DontRequireReceiver); 
			
			Player.SendMessage("Kills", SendMessageOptions.DontRequireReceiver);  //add a kill to the total kills counter

			
			Destroy (explodingDummy.gameObject, 10); //set how long you want you corpse to last before he disappears.
			
			
			// The enemy is deactivated at once so it stops updating, then destroyed after 1
			// second.
			gameObject.SetActive(false);
			Destroy(gameObject,1);
			
			aimingSystem.Disable();
		}
		else
		{
			StartCoroutine("TakeDamage");
		}
	}
	
	
	bool takingDamage=false;
	
	/// <summary>
	/// Plays hit_01 once, then after its length minus 0.5 seconds crossfades back to the saved idle
	/// loop. takingDamage drops hits that arrive during a reaction.
	/// </summary>
	IEnumerator TakeDamage(){
		
		
		if(!Dead && !takingDamage){
			
			takingDamage=true;
			
			string idleAnim=whichAnim;
			
			MyAnimation.wrapMode = WrapMode.Once;
			
			whichAnim="hit_01";
			
			MyAnimation[whichAnim].speed=1f;
			
			MyAnimation.Play(whichAnim);
		
			yield return  new WaitForSeconds(MyAnimation[whichAnim].length-.5f);
		
			MyAnimation.wrapMode = WrapMode.Loop;
			
			whichAnim=idleAnim;
			
			MyAnimation.CrossFade(whichAnim);
		
			takingDamage=false;
		}
		
	}
	
	/// <summary>
	/// Stops acting and silences the audio source.
	/// </summary>
	void  GameOver (){
		
		Dead=true;
		
		MyAudio.Stop();

	}


	/// <summary>
	/// Removes the enemy without a ragdoll or rewards.
	/// </summary>
	void  Die (){
	
		Dead=true;
		
		Health=0;  
		
		gameObject.SetActive(false);
		
	}
	
	void  Respawn (){
		
		Dead=false;
	}
  
}
