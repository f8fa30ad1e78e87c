/*
 * Drives a melee enemy that moves in the x/y plane and attacks on a random cooldown. It starts
 * once spotted by a visibility poll or DetectedPlayerNow; the latter also starts a jump every 2
 * seconds. Each frame Update measures horizontal and vertical gaps to the player and turns the
 * enemy toward them. It walks while farther than StoppingDist + 0.5 horizontally; closer in, it
 * starts the Shoot coroutine whenever the cooldown has passed. The Shooting, Jumping and
 * JumpInProgress flags are shared with the coroutines, so Update's walk and idle animations don't
 * override an attack or jump. GotHit adds damage toward MyHealth and triggers either the death
 * sequence or a hit animation.
 */
using UnityEngine;
using System.Collections;

public class AlienMonsterControl01 : MonoBehaviour
{
	public Transform 			Player;
	public AudioClip 			ShotSound;
	public AudioClip 			DieSound;
	public AudioClip 			JumpSound;
	public int 					Health;
	public int 					MyHealth;
	public int 					DamageValue;
	public int 					EarnCoinValue;
	public GameObject			Pickups;
	public Animation 			MyAnimation;
	public SkinnedMeshRenderer	MyRenderer;
	public float 				speed;
	public float 				StoppingDist;
	public Collider				MyCollider;
	public float		JumpingDistance;
	public float		UpSpeed;
	public float		ForwardSpeed;
	
	private float 	nextFire;
	/// <summary>
	/// Start replaces this value before it is used.
	/// </summary>
	private float 	fireRate = 3.0f;
	private bool	CanShoot;
	private bool 	Dead;
	private bool 	PlayerCloseBy;
	private bool 	Shooting;
	private bool	Jumping;
	private bool 	JumpInProgress;
	private bool 	takingDamage;
	private bool 	gotSpoted;
	private int 	g;
	private int 	shootrange;
	private float	DamageRange;
	
	private Transform 	Tr;
	private AudioSource MyAudio;
	private Vector3 	PlayerPosNoY;
	private string 		whichAnim;
	private float 		newPosition;
	private float		movetopos;
	private Vector3		MovingValue;

	private Vector3 	dist;
   
	
	public float	gravity = 20.0f;
	public int EnemyType = 1;
	public int WalkAnimationSpeed = 3;

	void Awake ()
	{
		Player = GameObject.FindWithTag("Player").transform;

	}
	
	void Start ()
	{
		Tr = transform;
		
		Health = 0;
		
		// Int Random.Range excludes the maximum, so the cooldown is 1 or 2 seconds.
		fireRate = Random.Range(1, 3);
		
		whichAnim = "Idle";
		MyAnimation.wrapMode = WrapMode.Loop;
		
		MyAnimation[whichAnim].speed = 1.0f;
		MyAnimation.CrossFade(whichAnim);
		
		shootrange = 8;
		DamageRange = 15.0f;
		
		MyAudio = GetComponent<AudioSource>();
		
		InvokeRepeating("CheckForPlayer", 1, 1);
	}
	
	void CheckForPlayer ()
	{
		if (MyRenderer.isVisible && PlayerCloseBy == false)
		{
			PlayerCloseBy = true;

			if (gotSpoted == false)
			{	gotSpoted = true;
				// Without DontRequireReceiver, Unity logs an error if the player has no SpotZombie
				// receiver.
				Player.gameObject.SendMessage("SpotZombie");
				Tr.gameObject.tag = "Zombie";
			}
			
			CancelInvoke("CheckForPlayer");
		}
	}
	
	IEnumerator Jump ()
	{
		if (!Dead)
		{
			JumpInProgress = true;
			
			// The jump's horizontal speed equals the current horizontal gap, e.g. enemy at x 10
			// and player at x 4 gives 6.
			ForwardSpeed = Mathf.Abs(Tr.position.x - Player.position.x);
			
			print ("ForwardSpeed " + ForwardSpeed);
			
			whichAnim = "jump";
			MyAnimation.wrapMode = WrapMode.Loop;
			MyAnimation[whichAnim].speed = 1.0f;
			MyAnimation.CrossFade(whichAnim);	
			
			// Wind-up before the jump values are set; the direction is read after this pause.
			yield return new WaitForSeconds(0.6f);
			
			if (Tr.position.x > Player.position.x)
			{	MovingValue.x = -ForwardSpeed;	}
			else if (Tr.position.x < Player.position.x)
			{	MovingValue.x = ForwardSpeed;	}
				
			MovingValue.y = UpSpeed;
			Jumping = true;	
			// Mirrors the player's x across the enemy: with enemy at 10 and player at 4 this gives
			// 16.
			movetopos = (Tr.position.x+ (Tr.position.x - Player.position.x));
			MyAudio.PlayOneShot(JumpSound);
		}

		// This wait runs even when Dead, so the jump flags clear after the jump clip length, about
		// 0.6 seconds plus that clip after the jump began.
		yield return new WaitForSeconds(MyAnimation["jump"].length);
		
		Jumping = false;
		JumpInProgress = false;
	} 
	
	
	void Update ()
	{
		if (!Dead && PlayerCloseBy) //update position if not hit
		{
			// Per-axis absolute gaps with z set to 0, not a distance; Shoot reads these for its
			// hit test.
			dist.x = Mathf.Abs(Tr.position.x - Player.position.x);
			dist.y = Mathf.Abs(Tr.position.y - Player.position.y);
			dist.z = 0;
			PlayerPosNoY = Player.position;
			PlayerPosNoY.y = Tr.position.y;
			
			var targetDir = (Player.position+(Vector3.up*-1)) - Tr.position;
			targetDir.y = 0;
			
			Quaternion targetRotation = Quaternion.LookRotation(targetDir);
			Tr.rotation = Quaternion.RotateTowards(Tr.rotation, targetRotation, Time.deltaTime * 120);
			
			if (!Dead)
			{
				var dir = Player.position - Tr.position; 
				
				//otherwise enemy waling into wall
				dir.z++;
				
				if (Jumping== true)
				{
					// While airborne, MovingValue.x shrinks toward zero by 1 unit per second.
					if (MovingValue.x > 0)
					{	MovingValue.x -=Time.deltaTime;	}
					else if (MovingValue.x < 0)
					{	MovingValue.x +=Time.deltaTime;	}
                    
				}
				
				// Only the horizontal gap decides between attacking and walking.
				if (dist.x <= (StoppingDist + 0.5f))
				{
					
					if (Time.time > nextFire && Shooting == false)
					{
						fireRate = Random.Range(1, 3);
						// The next attack is allowed 1 or 2 seconds from now.
						nextFire = Time.time + fireRate;
						MovingValue.x = 0;
						Shooting = true;
						StartCoroutine(Shoot());
					}
					
					else if (Jumping==false && Shooting ==false && JumpInProgress ==false)
					{
						//idle
						whichAnim = "Idle";
						
						MyAnimation.wrapMode = WrapMode.PingPong;
						MyAnimation[whichAnim].speed = 1.0f;
						MyAnimation.CrossFade(whichAnim);	
					}
				}
				
				else if (Jumping==false && Shooting ==false && JumpInProgress ==false)
				{
					//walk
					whichAnim = "move_loop";
					MyAnimation.wrapMode = WrapMode.PingPong;
					MyAnimation[whichAnim].speed = WalkAnimationSpeed;
					MyAnimation.CrossFade(whichAnim);	
					
					if (Tr.position.x > Player.position.x)
					{	MovingValue.x = -speed;	}
					
					else if (Tr.position.x < Player.position.x)
					{	MovingValue.x = speed;	}

					// Moves along the enemy's facing at speed; MovingValue is not applied here.
					Tr.Translate (Vector3.forward *Time.deltaTime * speed);
					
				}
				
				else if (Jumping==false && JumpInProgress ==false)
				{	MovingValue.x = 0;	}
					
			}
			
			// Pins z to 0 each frame to keep the enemy on the play plane.
			Tr.position = new Vector3(Tr.position.x, Tr.position.y, 0);
		}

	}
	
	IEnumerator Shoot ()
	{

		if (!Dead)
		{
			MyAnimation.wrapMode = WrapMode.Loop;
			
			// Type 1 picks attack1 for g 0 to 5 (six in ten) and attack2 otherwise; any other type
			// always uses attack2.
			if (EnemyType == 1)
			{
				g = Random.Range(0, 10);
				if (g<=5) 	{	whichAnim = "attack1";	}
				else	{	whichAnim = "attack2";	}
			}
			else
				{
				whichAnim = "attack2";
				
				}
			
			Shooting = true;
			MyAnimation[whichAnim].speed = 1.0f;
			MyAnimation.Play(whichAnim);
			
			MyAudio.PlayOneShot(ShotSound);

		}
		
		yield return new WaitForSeconds (MyAnimation[whichAnim].length /3);
		
		
		if (!Dead)
		{
		
			// Uses the gaps from the latest Update; vertical reach is one unit more than
			// horizontal, e.g. StoppingDist 2 hits when the x gap is under 2.5 and the y gap is
			// under 3.5.
			if (dist.x < StoppingDist + 0.5f && dist.y < StoppingDist + 1.5f)
			{	Player.SendMessage("GotHit", DamageValue);	}
			
			// The remaining two thirds of the clip finish before Shooting clears; if the enemy
			// died during the first wait, Shooting stays set.
			yield return new WaitForSeconds (MyAnimation[whichAnim].length /3 *2);
			
			Shooting = false;
		}
		
	}
	
	
	void GotHit (int val)
	{
		Health += val;
		
		if (Health >= MyHealth && !Dead)
		{
			Dead = true;
			StartCoroutine(PlayDead());
			
			Health = 0;
			
			// The 5-second delay lets the death animation play before the object goes.
			Destroy (gameObject, 5f);
		}
		
		else
		{
			StartCoroutine(TakeDamage());
		}
	}
	
	
	IEnumerator TakeDamage ()
	{
		
		if (!Dead)
		{
		
			// No guard against overlap here, so each hit restarts a damage clip; the wait ends
			// half a second before the clip does.
			takingDamage = true;
		
			g = Random.Range(0, 10);
			MyAnimation.wrapMode = WrapMode.Loop;
			if (g<=5) 	{	whichAnim = "damage1";	}
			else	{	whichAnim = "damage2";	}
		
			MyAnimation[whichAnim].speed = 1.0f;
			MyAnimation.Play(whichAnim);
		
			yield return new WaitForSeconds (MyAnimation[whichAnim].length - 0.5f);
			
			takingDamage = false;
			
		}
	}
	
	IEnumerator PlayDead ()
	{
		MyAnimation.wrapMode = WrapMode.Loop;
		
		MyAnimation[whichAnim].speed = 2.0f;
		whichAnim = "death";
		MyAnimation.Play(whichAnim);
		
		MyAudio.PlayOneShot(DieSound);
		
		
		// Coins and the kill are credited when dying starts; these sends require a receiver.
		Player.SendMessage("CoinCollect", EarnCoinValue );
		Player.SendMessage("Kills" );
		
		
		MyCollider.isTrigger =true;
		
		// Waits the whole death clip before adding physics and dropping the pickup one unit up.
		yield return new WaitForSeconds (MyAnimation[whichAnim].length );
		
		MyAnimation.Stop();
		Tr.gameObject.AddComponent(typeof(Rigidbody));
		Vector3 CurPos = Tr.position;
		CurPos.y +=1;
		
		Instantiate (Pickups, CurPos, Pickups.transform.rotation);
	}
	
	void GameOver ()
	{
		Dead = true;
		
		whichAnim = "Idle";
		MyAnimation.wrapMode = WrapMode.PingPong;
		MyAnimation[whichAnim].speed = 0.5f;
		MyAnimation.CrossFade(whichAnim);
	}
	
	void DoAJump ()
	{
		// Target of the repeating invoke set up in DetectedPlayerNow.
		StartCoroutine(Jump());
	}
	
	void DetectedPlayerNow ()
	{
		if (PlayerCloseBy == false)
		{
			PlayerCloseBy = true;
            
			// Jumps start at once and repeat every 2 seconds; Jump checks Dead at its start, so
			// repeats after death only run its final wait.
			InvokeRepeating("DoAJump", 0, 2);
			
			if (gotSpoted == false)
			{	gotSpoted = true;
				Player.gameObject.SendMessage("SpotZombie");
				Tr.gameObject.tag = "Zombie";
			}
		}
	}
	
	
	void Die ()
	{
		Dead = true;

		// Removes the enemy at once, with no death animation or reward.
		Player.SendMessage("PassedMe");
		Health = 0;
		Destroy (gameObject);
	}
	
	void Respawn ()
	{
		PlayerCloseBy = false;
		Dead = false;
		gotSpoted = false;
		// Cancelling first keeps two repeating polls from running side by side.
		CancelInvoke("CheckForPlayer");
		InvokeRepeating("CheckForPlayer", 1, 1);
	}
	
}
