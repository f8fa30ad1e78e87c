/*
 * An enemy that idles until it is seen or told the player was detected. It then turns toward the
 * player and walks along its forward axis until the horizontal gap is within StoppingDist + 0.5,
 * where it plays timed attacks. Damage arrives through GotHit and adds up in Health until it
 * reaches MyHealth, which starts the death coroutine and destroys the object five seconds later.
 * The Dead, takingDamage and Attacking flags gate Update so hit and attack clips are not
 * overridden by walking. Messages sent to the player object report spotting, coins, kills and
 * escapes.
 */
using UnityEngine;
using System.Collections;

public class TrollControl : MonoBehaviour
{
	/// <summary>
	/// Counts damage taken upward from 0; death comes when it reaches MyHealth.
	/// </summary>
	public int Health;
	private bool	Dead;
	private Transform	Tr;
	public Transform	Player;
	private Vector3	PlayerPosNoY;
	private float dist;
	private float nextFire;
	private bool CanShoot;
	private bool gotSpoted;
	public AudioClip  DieSound ;
	public Animation  MyAnimation ;
	private int g;
	private string whichAnim;
	public int EarnCoinValue;
	public int MyHealth;

	
	private float	 MiniMarineRestTime;
	private bool PlayerCloseBy = false;
	private bool takingDamage;
	private AudioSource MyAudio;
	public SkinnedMeshRenderer MyRenderer;
	public float speed;
	public float StoppingDist;
	public Collider MyCollider;
	public AudioClip AttachSound;
	
	private bool Attacking = false;
	private float fireRate = 3f;

	
	private void Awake ()
	{
		Player	= GameObject.FindWithTag("Player").GetComponent<Transform>();

	}
	
	
	private void Start ()
	{
		Tr	= transform;
		MyAudio = this.GetComponent<AudioSource>();

		Health = 0;

		
		
			// g is 0..9: 0-3 gives idle_01 (4 in 10), 4-6 idle_02 and 7-9 idle_03. Update reuses g
			// when it shows a rest idle, and Shoot re-rolls it.
			g = UnityEngine.Random.Range (0, 10);
		
			if (g <= 3) {
			whichAnim = "idle_01"; 
		} else if (g <= 6) {
			whichAnim = "idle_02"; 
				
		} else {
			whichAnim = "idle_03";
		}
		MyAnimation.wrapMode = WrapMode.Loop;
		MyAnimation [whichAnim].speed = 1f;
		MyAnimation.CrossFade (whichAnim);
		speed = UnityEngine.Random.Range (3, 6);
		// Polls once a second after a 1 s delay; CheckForPlayer cancels the poll once the renderer
		// is visible.
		InvokeRepeating("CheckForPlayer", 1f, 1f);

	}
	void CheckForPlayer()
	{
		// isVisible is true while any camera renders this mesh.
		if(MyRenderer.isVisible && !PlayerCloseBy)
		{
			PlayerCloseBy = true;
			// gotSpoted keeps SpotZombie to one report per life; only Respawn clears it.
			if(!gotSpoted)
			{
				gotSpoted = true;
				Player.gameObject.SendMessage("SpotZombie");
					Tr.gameObject.tag = "Zombie";
			}
			CancelInvoke("CheckForPlayer");
		}
	}
	void Update() 
	{
		if(PlayerCloseBy && !Dead)
		{
		// Only the x gap counts, so height differences never stop the approach or block an attack.
		dist = Mathf.Abs(Player.position.x - Tr.position.x) ;
		PlayerPosNoY = Player.position;
		PlayerPosNoY.y = Tr.position.y;
		// Aims one unit below the player and zeroes y, so the turn is yaw only, at up to 120
		// degrees per second.
		Vector3	targetPos	= (Player.position + (Vector3.up * -1f)) - Tr.position;
		targetPos.y = 0;
		Quaternion rotation = Quaternion.LookRotation( targetPos ); 
		Tr.rotation = Quaternion.RotateTowards( Tr.rotation, rotation, Time.deltaTime * 120.0f); 

		if (!Dead ) { 
				Vector3	targetPos2	= (Player.position - Tr.position);
				targetPos2.y -= 2;
			// CanShoot is false on the first close frame and set true at the end of Update, so
			// attacks and walking start on the next frame.
			if (CanShoot) {
						MyAnimation.wrapMode = WrapMode.Once;

						if (!takingDamage) {

								if (dist <= StoppingDist + 0.5f ) {
										if (Time.time > nextFire) {
												// The cooldown uses the previous fireRate (3 s at
												// first). The integer Range(3, 5) then gives 3 or 4
												// s for the next gap.
												nextFire = Time.time + fireRate;
												fireRate = UnityEngine.Random.Range (3, 5);
												// Blocks walking for one second after an attack
												// starts, so the rest idle plays instead.
												MiniMarineRestTime = Time.time + 1;

												StartCoroutine (Shoot ());
										}
								}
								else if (!Dead && !Attacking) {
										if (Time.time > MiniMarineRestTime) {
												MyAnimation.wrapMode = WrapMode.Loop;
												MyAnimation ["walk1"].speed = 1f;
												MyAnimation.CrossFade ("walk1");		
												Tr.Translate (Vector3.forward * Time.deltaTime * speed);
										} else {
												if (g <= 3) {
														whichAnim = "idle_01"; 
												} else if (g <= 6) {
														whichAnim = "idle_02"; 
								
												} else {
														whichAnim = "idle_03";
												}
												MyAnimation.wrapMode = WrapMode.Loop;
												MyAnimation [whichAnim].speed = 1f;
												MyAnimation.CrossFade (whichAnim);
										}

								}
						}
				}
		CanShoot = true;
					}

		}
		// Pins z to 0 every frame, even when dead or not chasing, which keeps the troll on the 2D
		// plane.
		Tr.position = new Vector3(Tr.position.x, Tr.position.y, 0f) ;
	}
	IEnumerator Shoot()
	{
		Attacking = true;
		MyAnimation.wrapMode = WrapMode.Once;
		g = UnityEngine.Random.Range (0, 10);
		// Player y above 11 gives attack_01, and y strictly between 5 and 9 gives attack_02.
		// Anything else gives attack_05, e.g. y = 10 or y = 3.
		if (Player.position.y > 11) {
			whichAnim = "attack_01";
		} else if (Player.position.y > 5 && Player.position.y <9) {
			whichAnim = "attack_02";

		} else {
			whichAnim = "attack_05";
		}


		MyAnimation [whichAnim].speed = 1f; 
		MyAnimation.CrossFade (whichAnim);

		MyAudio.PlayOneShot (AttachSound);
		// Attacking stays true for the clip's length, which keeps Update out of the walk branch.
		yield return new WaitForSeconds (MyAnimation [whichAnim].length);
		Attacking = false;
	}
	 
	void GotHit(int val)
	{
		// With MyHealth 3 and hits of 1, the third hit kills. Hits after death skip this branch,
		// and TakeDamage then does nothing because Dead is set.
		Health += val;
		if(Health >= MyHealth && !Dead)
		{
			Dead = true;
			StartCoroutine(PlayDead());
			Health = 0;
			Destroy(gameObject,5f);
			
		}
		else
		{
			StartCoroutine(TakeDamage());
		}
	}
	IEnumerator TakeDamage()
	{
	// takingDamage holds for the clip length minus 0.5 s. g 0-5 picks hit_01 (6 in 10), and 6-9
	// picks hit_02.
	if (!Dead) {
						takingDamage = true;
						g = UnityEngine.Random.Range (0, 10);


						MyAnimation.wrapMode = WrapMode.Once;

						

								if (g <= 5) {
										whichAnim = "hit_01"; 
								} else {
										whichAnim = "hit_02"; 
								}
			
						
						MyAnimation [whichAnim].speed = 1f; 
						MyAnimation.CrossFade (whichAnim);
						yield return new WaitForSeconds (MyAnimation [whichAnim].length - 0.5f);

						takingDamage = false;
				}
		
	}
	IEnumerator PlayDead()
	{
	
		MyAnimation.wrapMode = WrapMode.Once;
		MyAnimation.wrapMode = WrapMode.Once;
		
	
				whichAnim = "death_03"; 
		
		MyAnimation.wrapMode = WrapMode.Once;
		
		// At speed 2, waiting half the clip's length lets it play through once before the
		// animation stops.
		MyAnimation [whichAnim].speed = 2f; 
						MyAnimation.CrossFade (whichAnim);



	
		MyAudio.PlayOneShot(DieSound);
		
		// Rewards are sent at the start of death, not after the clip.
		Player.SendMessage("CoinCollect",EarnCoinValue);
		Player.SendMessage("Kills");
		// Trigger mode lets the player pass through the body; the Rigidbody added later makes it
		// fall under physics.
		MyCollider.isTrigger = true;
				yield return new WaitForSeconds (MyAnimation [whichAnim].length / 2 );
				MyAnimation.Stop();
				Tr.gameObject.AddComponent<Rigidbody> ();
				Vector3 CurPos = Tr.position;
		CurPos.y ++;

				 
		
		
	}
	void GameOver()
	{
		Dead = true;
		
		// g 0..14: 0-5 gives idle_01, 6-10 idle_02 and 11-14 idle_03, played at half speed. Dead
		// stops the chase in Update.
		g = UnityEngine.Random.Range (0, 15);
		
		if (g <= 5) {
			whichAnim = "idle_01"; 
		} else if (g <= 10) {
			whichAnim = "idle_02"; 
			
		} else {
			whichAnim = "idle_03";
		}
		
		MyAnimation.wrapMode = WrapMode.Loop;
		MyAnimation [whichAnim].speed = .5f;
		MyAnimation.CrossFade (whichAnim);
	}
	void DetectedPlayerNow()
	{
		// Same as CheckForPlayer minus the visibility test. The poll keeps running but does
		// nothing once PlayerCloseBy is true.
		if(!PlayerCloseBy)
		{
			PlayerCloseBy = true;
			if(!gotSpoted)
			{
				gotSpoted = true;
				Player.gameObject.SendMessage("SpotZombie");
				Tr.gameObject.tag = "Zombie";
			}
		}
	}
	void Die()
	{
		Dead = true;
		// Removes the troll at once, unlike GotHit's delayed destroy, and reports PassedMe instead
		// of coins.
		Player.SendMessage("PassedMe");
		Health = 0;
		Destroy(gameObject);
	}
	void Respawn() 
	{
		PlayerCloseBy = false;
		Dead = false;
		gotSpoted = false;
		// Cancelling first ensures two polls never run at once.
		CancelInvoke("CheckForPlayer");
		InvokeRepeating("CheckForPlayer", 1f, 1f);
	}
	
}
