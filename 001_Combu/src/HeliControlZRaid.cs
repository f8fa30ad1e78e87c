/*
 * Controls an enemy helicopter that yaws to track the player, announces itself within 30 units,
 * fires timed volleys within 20 units and removes itself once the player is more than 10 units
 * past it along Z. Update drives detection and shooting from nextFire, StartTime and nextFire2.
 * Each volley spawns a bullet from every live muzzle and sends the player GotHit(1) per muzzle.
 * Damage arrives through GotHit or four per-mount handlers, which disable their warning emitter
 * and muzzle after four hits; all add to a shared Health that kills the helicopter at 10, spawning
 * a thrown ragdoll and paying coins.
 */
using UnityEngine;

public class HeliControlZRaid : MonoBehaviour
{

    public GameObject myRagDoll;

	int Health;

	bool Dead;

    Transform Tr;

	public Transform Player;

    private float fireRate = 3f;
    private float fireRate2 = 0.1f;

    private Vector3 PlayerPosNoY;

	float dist;

	float nextFire;

	float nextFire2;

	public ParticleEmitter[] GunShotMuzzle;

	bool CanShoot = false;

	public AudioClip ShotSound;

	public GameObject bullet;

	private Vector3 bullerPos;

    private bool gotSpoted = false;

    public ParticleEmitter[] myWarnning;
	public AudioClip WarningSound;

	bool Shooting;
	float StartTime;

    /// <summary>
    /// Hits taken by each of the four mounts, capped at 4; Right1 and Right2 map to array index 0
    /// and 1, Left1 and Left2 to 2 and 3.
    /// </summary>
    int Right1;
	int Right2;
	int Left1;
	int Left2;

    public ParticleEmitter FireRigh1;
    public ParticleEmitter FireRigh2;
    public ParticleEmitter FireLeft1;
    public ParticleEmitter FireLeft2;

	public int EarnCoinValue;

    private void Awake()
    {
        Player = GameObject.FindWithTag("Player").GetComponent<Transform>();
    }

    // Use this for initialization
	void Start ()
	{
	    Tr = transform;
	    fireRate = Random.Range(2f, 3f);

		FireRigh1.emit = false;
		FireRigh2.emit = false;
		FireLeft1.emit = false;
		FireLeft2.emit = false;
	}

    void OnEnable()
    {
        // Re-enables all four warning and muzzle objects each time the helicopter is activated, so
        // both arrays need at least four entries.
        myWarnning[0].gameObject.SetActive(true);
        GunShotMuzzle[0].gameObject.SetActive(true);
        myWarnning[1].gameObject.SetActive(true);
        GunShotMuzzle[1].gameObject.SetActive(true);
        myWarnning[2].gameObject.SetActive(true);
        GunShotMuzzle[2].gameObject.SetActive(true);
        myWarnning[3].gameObject.SetActive(true);
        GunShotMuzzle[3].gameObject.SetActive(true);
    }

	// Update is called once per frame
	void Update ()
	{
		// Passes when the player is more than 10 units ahead on Z; e.g. player z 25 and heli z 14
		// calls Die.
		if(Player.position.z-10 > Tr.position.z && !Dead)
		{
			Die();
		}

	    dist = Vector3.Distance(Player.position, Tr.position);

        // Vector from player to helicopter with Y removed, so the helicopter only yaws and faces
        // away from the player.
        PlayerPosNoY = Tr.position - Player.position;
        PlayerPosNoY.y = 0;

        Tr.rotation = Quaternion.LookRotation(PlayerPosNoY);
        
		if (dist < 30 && !Dead)
		{

		    if (!gotSpoted)
		    {
		        gotSpoted = true;
                Player.gameObject.SendMessage("SpotZombie");

		        for (int i = 0; i < myWarnning.Length; i++)
		        {
		            if (myWarnning[i])
		            {
                        myWarnning[i].emit = true;
                    }
		        }

				Tr.gameObject.tag = "Heli";

				GetComponent<AudioSource>().PlayOneShot(WarningSound);
            }

			// The first tick only arms CanShoot and schedules the next one 2 to 3 seconds later,
			// so the first volley waits a full interval after the player comes within 20 units.
			if (Time.time > nextFire && dist < 20)
			{
			    nextFire = Time.time + fireRate;
			    fireRate = Random.Range(2f, 3f);
			    if (CanShoot)
			    {
					GetComponent<AudioSource>().PlayOneShot(ShotSound);
					// Opens a 0.95 second firing window; on frames between ticks the else-if
					// branch keeps Shooting true until it closes.
					StartTime = Time.time + 0.95f;
					Shooting = true;
			    }

			    CanShoot = true;
			}
			else if(StartTime>Time.time)
			{
				Shooting = true;
			}
			else
			{
				Shooting = false;
			}

			if(Shooting && Time.time > nextFire2)
			{
				nextFire2 = Time.time + fireRate2;
				for (int i = 0; i < GunShotMuzzle.Length; i++)
				{
					// Skips muzzles that have been destroyed or silenced.
					if(GunShotMuzzle[i] && GunShotMuzzle[i].gameObject.activeInHierarchy)
					{
						GunShotMuzzle[i].Emit();
						
						Vector3 relative = Player.position - Tr.position;
						
						bullerPos = GunShotMuzzle[i].transform.position;
						Instantiate(bullet, bullerPos, Quaternion.LookRotation(relative));
						
						// Damage to the player is applied here by message, once per live muzzle
						// per volley, independent of where the bullet goes.
						Player.gameObject.SendMessage("GotHit", 1);
					}
				}
			}
		}
	}

    void GotHit(int val)
    {
        Health += val;

		if (Health >= 10  && !Dead)
		{
			 Dead = true;
			
			GameObject ragdoll =
			Instantiate(myRagDoll, Tr.position,
						Tr.rotation) as GameObject;
			
			Rigidbody ragdollRigid = ragdoll.gameObject.GetComponentInChildren<Rigidbody>();
			
			// Integer Random.Range gives 0 to 9 on X and on Y, throwing the wreck up and sideways.
			ragdollRigid.velocity = new Vector3((float)Random.Range(0, 10), (float)Random.Range(0, 10), 0);
			Health = 0;

            Player.SendMessage("CoinCollect", 5);
			Player.SendMessage("Kills");
			
			Destroy(ragdoll.gameObject, 10);

            gameObject.SetActive(false);
        }
    }

	void GotHitRight1(int val)
	{
		// Each mount accepts four hits; further hits on it add nothing to Health. Example: four
		// hits of 1 bring Right1 to 4, add 4 to Health and switch muzzle 0 off.
		if(Right1<=3)
		{
			Right1++;
			
			Health += val;

			if(Right1 >= 4)
			{
				myWarnning[0].gameObject.SetActive(false);
				GunShotMuzzle[0].gameObject.SetActive(false);
				FireRigh1.emit = true;
			}
			
			if (Health >= 10 && !Dead)
			{
				Dead = true;
				
				GameObject ragdoll =
				Instantiate(myRagDoll, Tr.position,
							Tr.rotation) as GameObject;
				
				Rigidbody ragdollRigid = ragdoll.gameObject.GetComponentInChildren<Rigidbody>();
				
				ragdollRigid.velocity = new Vector3((float)Random.Range(0, 10), (float)Random.Range(0, 10), 0);
				Health = 0;
				
				Player.SendMessage("CoinCollect", 5);
				Player.SendMessage("Kills");
				
				Destroy(ragdoll.gameObject, 10);
				
				gameObject.SetActive(false);
			}
		}
	}

	void GotHitRight2(int val)
	{
		if(Right2<=3)
		{
			Right2++;
			
			Health += val;

			if(Right2 >= 4)
			{
				// Destroy takes effect at the end of the frame, so the SetActive calls right after
				// still run on live objects; later frames see these entries as null and the Update
				// loop skips them.
				Destroy(myWarnning[1].gameObject);
				Destroy(GunShotMuzzle[1].gameObject);
				myWarnning[1].gameObject.SetActive(false);
				GunShotMuzzle[1].gameObject.SetActive(false);
				FireRigh2.emit = true;
			}
			
			if (Health >= 10  && !Dead)
			{
				Dead = true;
				
				GameObject ragdoll =
				Instantiate(myRagDoll, Tr.position,
							Tr.rotation) as GameObject;
				
				Rigidbody ragdollRigid = ragdoll.gameObject.GetComponentInChildren<Rigidbody>();
				
				ragdollRigid.velocity = new Vector3((float)Random.Range(0, 10), (float)Random.Range(0, 10), 0);
				Health = 0;
				
				Player.SendMessage("CoinCollect", 5);
				Player.SendMessage("Kills");
				
				Destroy(ragdoll.gameObject, 10);
				
				gameObject.SetActive(false);
			}
		}
	}

	void GotHitLeft1(int val)
	{
		if(Left1<=3)
		{
			Left1++;
			
			Health += val;

			if(Left1 >= 4)
			{
				Destroy(myWarnning[2].gameObject);
				Destroy(GunShotMuzzle[2].gameObject);
				myWarnning[2].gameObject.SetActive(false);
				GunShotMuzzle[2].gameObject.SetActive(false);
				FireLeft1.emit = true;
			}
			
			if (Health >= 10  && !Dead)
			{
				Dead = true;
				
				GameObject ragdoll =
				Instantiate(myRagDoll, Tr.position,
							Tr.rotation) as GameObject;
				
				Rigidbody ragdollRigid = ragdoll.gameObject.GetComponentInChildren<Rigidbody>();
				
				ragdollRigid.velocity = new Vector3((float)Random.Range(0, 10), (float)Random.Range(0, 10), 0);
				Health = 0;
				
				Player.SendMessage("CoinCollect", 5);
				Player.SendMessage("Kills");
				
				Destroy(ragdoll.gameObject, 10);
				
				gameObject.SetActive(false);
			}
		}
	}

	void GotHitLeft2(int val)
	{
		if(Left2<=3)
		{
			Left2++;
			
			Health += val;

			if(Left2 >= 4)
			{
				Destroy(myWarnning[3].gameObject);
				Destroy(GunShotMuzzle[3].gameObject);
				myWarnning[3].gameObject.SetActive(false);
				GunShotMuzzle[3].gameObject.SetActive(false);
				FireLeft2.emit = true;
			}
			
			if (Health >= 10 && !Dead)
			{
				Dead = true;
				
				GameObject ragdoll =
				Instantiate(myRagDoll, Tr.position,
							Tr.rotation) as GameObject;
				
				Rigidbody ragdollRigid = ragdoll.gameObject.GetComponentInChildren<Rigidbody>();
				
				ragdollRigid.velocity = new Vector3((float)Random.Range(0, 10), (float)Random.Range(0, 10), 0);
				Health = 0;
				
				// This handler pays EarnCoinValue and reports KillsHeli, where the others pay 5
				// and report Kills.
				Player.SendMessage("CoinCollect", EarnCoinValue);
				Player.SendMessage("KillsHeli");
				
				Destroy(ragdoll.gameObject, 10);
				
				gameObject.SetActive(false);
			}
		}
	}

    void GameOver()
    {
        Dead = true;
    }

    void Die()
	{
        Dead = true;
		Player.SendMessage("PassedMe");
		Health = 0;
		gameObject.SetActive(false);
	}

    void Respawn()
    {
        // Resets spotting and the mount counters; Health was already set to 0 by Die or by a kill.
        Dead = false;
        gotSpoted = false;
        Right1 = 0;
        Right2 = 0;
        Left1 = 0;
        Left2 = 0;
    }
}
