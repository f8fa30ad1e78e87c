/*
 * Moves a hazard along world x at a random speed while it spins about z. When it comes within 2
 * units of the player on both x and y, it explodes, destroying itself, and sends the player GotHit
 * 3. Once it is 100 units past the player, on the side chosen by DestroyDirectionRight, it is
 * removed without an explosion.
 */
using UnityEngine;

public class AstroidControl : MonoBehaviour
{
	public Transform	Player;
	public GameObject	Explosion;
	public int 			Health;
	public int 			MyHealth;

	private bool 	Dead;
	
	private Transform 	Tr;
	private Vector3 	PlayerPosNoY;
	private float 		speed;

	private Vector3 	dist;
	private Vector3		DepriPos;
	private int			RotateDirectiong;
	public bool			DestroyDirectionRight;
	public int 			Direction = 1;

	
	void Awake ()
	{
		Player = GameObject.FindWithTag("Player").transform;
	}
	
	
	void Start ()
	{
		Tr = transform;
		
		Health = 0;
		
		speed = Random.Range(0.6f, 2.6f);
		// Scene10 uses a much faster speed range.
		if(Application.loadedLevelName == "Scene10")
		{
			speed = Random.Range(5.5f, 8.6f);
		}
		// Overrides any inspector value, so two damage points destroy it.
		MyHealth = 2;
		// Int range -2 to 1 gives a spin factor of -2, -1, 0 or 1; with 0 it does not rotate.
		RotateDirectiong = Random.Range(-2, 2);
		
	}
	
	
	void Update ()
	{
		if (!Dead) //update position if not hit
		{
			PlayerPosNoY = Player.position;
			
			dist.x = (Tr.position.x - Player.position.x);
			dist.y = (Tr.position.y - Player.position.y);
			
			// A 4-by-4 box centred on the player.
			if (dist.x < 2 && dist.y < 2 && dist.x > -2 && dist.y > -2)
			{ 	GotHit(100); 
				Player.SendMessage("GotHit", 3);
			}

			if (DestroyDirectionRight == true)
			{
				if (PlayerPosNoY.x + 100 < Tr.position.x && !Dead)
				{	Die();	}	
			}

			else
			{
				if (PlayerPosNoY.x - 100 > Tr.position.x && !Dead)
				{	Die();	}	
			}
			// With Direction 1 it moves toward negative x; with -1 toward positive x.
			Tr.Translate (Vector3.right *Time.deltaTime *-speed *Direction, Space.World);
			Tr.Rotate(Vector3.forward *Time.deltaTime *speed * RotateDirectiong, Space.World);
			
		}
		
	}
	
	
	void GotHit (int val)
	{
		
		Health += val;
		
		if (Health >= MyHealth && Dead == false)
		{
			Dead = true;
			
			DepriPos = Tr.position;
			DepriPos.z = 0;
			
			Instantiate (Explosion, DepriPos, Random.rotation);
			

			Health = 0;
			
			Destroy (gameObject);
		}
		
	}
	
	
	void Explode ()
	{
		// Destroys with an explosion without going through the health check.
		Dead = true;
		
		DepriPos = Tr.position;
		DepriPos.z = 0;
		
		Instantiate (Explosion, DepriPos, Random.rotation);


		
		Health = 0;

		Destroy (gameObject);
	}
	
	void GameOver ()
	{
		Dead = true;
	}
	
	void Die ()
	{
		Dead = true;

		Health = 0;
		Destroy (gameObject);
	}
	
	void Respawn ()
	{
		Dead = false;
	}
	
}
