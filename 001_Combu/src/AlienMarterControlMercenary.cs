/*
 * Drives an enemy that waits until it is spotted, then walks at the player and blows itself up at
 * close range. It is spotted in one of two ways: a once-a-second visibility poll, or a
 * DetectedPlayerNow message. After that, Update turns it toward the player and walks it forward
 * along its facing. Within StoppingDist + 0.5 it runs Explode once, which spawns the bullet
 * object, damages the player if still in range, and destroys the enemy. Incoming GotHit messages
 * add to Health until it reaches MyHealth, which starts the death sequence; smaller hits play a
 * hit animation. All talk with the player goes through SendMessage calls that do not require a
 * receiver.
 */
using UnityEngine;
using System.Collections;

public class AlienMarterControlMercenary : MonoBehaviour
{
	public Transform 	Player;
	public AudioClip 	ShotSound;
	public AudioClip 	DieSound;
	public int 			Health;
	public int 			MyHealth;
	public int 			DamageValue;
	public int 			EarnCoinValue;
	public GameObject 	bullet;
	public GameObject	Pickups;

	private float 	nextFire;
	private bool 	Dead;
	private bool	CanShoot;
	private bool 	PlayerCloseBy;
	private bool 	Exploded;
	private bool 	takingDamage;

	private Transform 	Tr;
	private Vector3 	PlayerPosNoY;
	
	private float 	MiniMarineRestTime;
	private float 	dist;
	private int 	g;
	private int 	shootrange;
	private float	DamageRange;

	private AudioSource 	MyAudio;

	private Vector3 	bullerPos;

	private bool 	gotSpoted;
	private bool 	PlayerShotAtMe;
	private RaycastHit 	hitInfo;
	private Vector3 	BulletPos;

	public SkinnedMeshRenderer	MyRenderer;
	public Animation 			MyAnimation;
	public float 				speed;
	private string 				whichAnim;
	public float 				StoppingDist;

	public Collider	MyCollider;

	void Awake ()
	{
		// Needs an object tagged Player in the scene when this awakes; with none, FindWithTag
		// returns null and reading transform throws.
		Player = GameObject.FindWithTag("Player").transform;
	}

	void Start ()
	{
		Tr = transform;
		
		BulletPos = Tr.position + Vector3.up * 1;
		// Health counts damage taken upward from zero, not hit points left; GotHit compares it
		// against MyHealth.
		Health = 0;
		whichAnim = "Idle";
		MyAnimation.wrapMode = WrapMode.Loop;
		
		MyAnimation[whichAnim].speed = 1.0f;
		MyAnimation.CrossFade(whichAnim);
		
		MyAudio = GetComponent<AudioSource>();
		
		
		shootrange = 8;
		DamageRange = 15.0f;
		
		// With int arguments Random.Range excludes the maximum, so speed is 5, 6 or 7.
		speed = Random.Range(5,8);
		
		// First poll after 1 second, then once a second until the mesh is seen.
		InvokeRepeating("CheckForPlayer", 1, 1);
	}
	
	void CheckForPlayer ()
	{
		if (MyRenderer.isVisible && PlayerCloseBy == false)
		{
			PlayerCloseBy = true;
			if (gotSpoted == false)
			{ gotSpoted = true;
				
			Player.gameObject.SendMessage ("SpotZombie", SendMessageOptions.DontRequireReceiver );
			Tr.gameObject.tag = "Zombie";}
			
			// Polling stops once the enemy has been seen; Respawn restarts it.
			CancelInvoke("CheckForPlayer");
		}
	}
	
	void Update ()
	{
		if (!Dead && PlayerCloseBy) //update position if not hit
		{
			// Full 3D distance, also read by Explode after its delay to decide whether the player
			// is hit.
			dist = Vector3.Distance(Player.position, Tr.position);
			PlayerPosNoY = Player.position;
			PlayerPosNoY.y = Tr.position.y;
			
			// Zeroing y cancels the one-unit downward offset, so the enemy only turns about the
			// vertical axis, at up to 120 degrees per second.
			var targetDir = (Player.position+(Vector3.up*-1)) - Tr.position;
			targetDir.y = 0;
			
			Quaternion targetRotation = Quaternion.LookRotation(targetDir);
			Tr.rotation = Quaternion.RotateTowards(Tr.rotation, targetRotation, Time.deltaTime * 120);
			
			
			if (!Dead)
			{
				var dir = Player.position - Tr.position; 
				//otherwise enemy waling into wall
				dir.z++;
				
				if (!Exploded)
				{
					// Exploded latches, so Explode starts only once even though Update keeps
					// running until the object is destroyed.
					if (dist <= StoppingDist + 0.5f)
					{
						Exploded = true;
						StartCoroutine(Explode());
					}
					
					else
					{
						whichAnim ="move_loop";
						MyAnimation.wrapMode = WrapMode.PingPong;
						MyAnimation[whichAnim].speed = 4.0f;
						MyAnimation.CrossFade(whichAnim);	                   
						// Moves along the enemy's own facing, so the walk follows the turn made
						// above.
						Tr.Translate (Vector3.forward *Time.deltaTime * speed);
					}
				}
				
			}
			
			// Pins z to 0 each frame to keep the enemy on the play plane.
			Tr.position = new Vector3(Tr.position.x, Tr.position.y, 0);
		}
	}
	
	
	IEnumerator Explode ()
	{
		MyAnimation.wrapMode = WrapMode.Loop;
		bullerPos = Tr.position + Vector3.up * 1;
		MyAnimation["attack2"].speed = 1.0f;
		MyAnimation.CrossFade("attack2");
		
		// The delay is a third of the clip named by whichAnim, which Explode does not change
		// itself.
		yield return new WaitForSeconds (MyAnimation[whichAnim].length /3);
		BulletPos = Tr.position + Vector3.up * 1;
		// Spawns at the position recorded before the wait, not at BulletPos.
		Instantiate (bullet, bullerPos, bullet.transform.rotation);
		
		// Uses the last dist from Update; if the player got away during the wait, no damage is
		// sent, but the enemy is still destroyed.
		if (dist <= StoppingDist + 0.5f)
		{	Player.gameObject.SendMessage("GotHit", 2, SendMessageOptions.DontRequireReceiver );	}
		
		Destroy (gameObject);
		
	}
	
	
	void GotHit (int val)
	{
		Health += val;
		
		// The Dead check keeps a second killing blow from restarting the death sequence; the
		// 5-second delayed Destroy gives the death animation time to play.
		if (Health >= MyHealth && !Dead)
		{
			Dead = true;
			
			StartCoroutine(PlayDead());
			
			Health = 0;
			
			Destroy (gameObject, 5);
		}
		
		else
		{	StartCoroutine(TakeDamage());	}
	}
	
	
	IEnumerator TakeDamage ()
	{
		// takingDamage keeps hit animations from overlapping; hits during one still add to Health.
		if (!Dead && takingDamage == false)
		{
			takingDamage = true;
			// g runs 0 to 9, so values 0 to 5 (six in ten) pick damage1 and 6 to 9 pick damage2.
			g = Random.Range(0, 10);
			MyAnimation.wrapMode = WrapMode.Loop;
			if (g<=5) 	{	whichAnim = "damage1";	}
			else	{	whichAnim = "damage2";	}
			
			MyAnimation[whichAnim].speed = 1.0f;
			MyAnimation.Play(whichAnim);
			
			yield return new WaitForSeconds (MyAnimation[whichAnim].length);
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
		
		// Coins and the kill are credited when dying starts, not when the object is removed.
		Player.SendMessage("CoinCollect", EarnCoinValue, SendMessageOptions.DontRequireReceiver );
		Player.SendMessage("Kills", SendMessageOptions.DontRequireReceiver );
		
		// Making the collider a trigger stops the corpse from blocking movement.
		MyCollider.isTrigger =true;
		yield return new WaitForSeconds (MyAnimation[whichAnim].length /2);
		
		MyAnimation.Stop();
		// After half the death clip, a Rigidbody lets the body fall under physics, and the pickup
		// appears one unit above it.
		Tr.gameObject.AddComponent(typeof(Rigidbody));
		Vector3 CurPos = Tr.position;
		CurPos.y +=1;
		
		Instantiate (Pickups, CurPos, Pickups.transform.rotation);
		
	}
	
	void GameOver ()
	{
		// With Dead set, Update stops and later GotHit calls reach TakeDamage, which then does
		// nothing.
		Dead = true;
		
		whichAnim = "Idle";
		MyAnimation.wrapMode = WrapMode.PingPong;
		MyAnimation[whichAnim].speed = 0.5f;
		MyAnimation.CrossFade(whichAnim);
	}
	
	void DetectedPlayerNow ()
	{
		// Same activation as CheckForPlayer, but the poll keeps running; its PlayerCloseBy check
		// makes later polls do nothing.
		if (PlayerCloseBy == false)
		{
			PlayerCloseBy = true;
            		
			if (gotSpoted == false)
			{	gotSpoted = true;
				Player.gameObject.SendMessage("SpotZombie", SendMessageOptions.DontRequireReceiver );
				Tr.gameObject.tag = "Zombie";
			}
		}
	}
	
	
	void Die ()
	{
		// Removes the enemy at once, with no death animation or reward, and reports PassedMe
		// instead.
		Dead = true;
		
		Player.SendMessage("PassedMe", SendMessageOptions.DontRequireReceiver );
		Health = 0;
		Destroy (gameObject);
	}
	
	/// <summary>
	/// Respawn restarts the CheckForPlayer polling, so the alien can spot the player again.
	/// </summary>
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
