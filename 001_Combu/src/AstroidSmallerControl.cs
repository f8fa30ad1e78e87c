/*
 * Handles a small hazard of random size that takes damage and is removed once far below the
 * player. When 30 units under the player it deactivates and reports PassedMe. When GotHit damage
 * reaches MyHealth it spawns a ragdoll, credits coins and a kill, and destroys itself.
 */
using UnityEngine;

public class AstroidSmallerControl : MonoBehaviour
{
	public Transform	Player;
	public ParticleEmitter myWarnning;
	public AudioClip WarningSound;
	public GameObject myRagDoll;
	public int 			Health;
	public int 			MyHealth;
	public AudioClip	DieSound;
	public int 			EarnCoinValue;


	private bool 	Dead;
	
	private Transform 	Tr;
	private Vector3 	PlayerPosNoY;
	private float 		speed;
	
	private bool 	gotSpoted;

	public GameObject 	Coin;
	private int 	makeWhich;
	
	void Awake ()
	{
		Player = GameObject.FindWithTag("Player").transform;
	}
	
	void Start ()
	{
		Tr = transform;
		
		Health = 0;
		
		// Each axis is drawn separately, so the scale is usually non-uniform, between 0.1 and 0.3
		// per axis.
		Tr.localScale = new Vector3(Random.Range(0.1f, 0.3f), Random.Range(0.1f, 0.3f), Random.Range(0.1f, 0.3f));
		
		speed = Random.Range(0.1f, 0.5f);
		
	}
	
	
	void Update ()
	{
		if (!Dead) //update position if not hit
		{
			PlayerPosNoY = Player.position;
			
			if (Player.position.y -30 > Tr.position.y && !Dead)
			{	Die();	}		
			
		}
		
	}
	
	
	void GotHit (int val)
	{
		
		Health += val;
		
		// The Dead check keeps overlapping hits from spawning a second ragdoll or reward.
		if (Health >= MyHealth && Dead == false)
		{
			Dead = true;
			
			Instantiate (myRagDoll, Tr.position, Tr.rotation);
			
			if (makeWhich > 5)
			{	Instantiate (Coin, Tr.position, Tr.rotation);	}
		
			
			Health = 0;

			Player.SendMessage("CoinCollect", EarnCoinValue);
			Player.SendMessage("Kills");
			Destroy (gameObject);
		}
		
	}
	
	void GameOver ()
	{
		Dead = true;
	}
	
	void Die ()
	{
		Dead = true;
		
		Player.SendMessage("PassedMe");
	
		Health = 0;

		// Deactivates rather than destroys; Update stops running while the object is inactive.
		gameObject.SetActive(false);
	}
	
	void Respawn ()
	{
		Dead = false;
	}
	
}
