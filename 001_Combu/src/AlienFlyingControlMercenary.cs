/*
 * Drives a flying alien enemy that wakes once visible, then hops every two seconds, faces the
 * player, closes in and spawns bullet prefabs when near. CheckForPlayer or DetectedPlayerNow sets
 * PlayerCloseBy and starts the repeating DoAJump, whose Jump coroutine toggles the Jumping flag
 * that Update reads to slow movement and keep the jump clip from being overridden. GotHit counts
 * damage upward toward MyHealth and starts either TakeDamage or PlayDead, which rewards the
 * player, drops pickups and lets the body fall before destruction five seconds later. GameOver,
 * Die and Respawn are message entry points that change the Dead and detection flags from outside.
 */
using UnityEngine;
using System.Collections;

public class AlienFlyingControlMercenary : MonoBehaviour
{

    private float fireRate = 3;

    public int Health = 0;

    bool Dead = false;

    Transform Tr;
    public Transform Player;
    Vector3 PlayerPosNoY;

    float dist;
    float nextFire = 0.0f;

    bool CanShoot = false;

    public AudioClip ShotSound;


    public GameObject bullet;
    Vector3 bullerPos;
	
	bool gotSpoted = false;
	
    public AudioClip DieSound;


    public Animation MyAnimation;

    int g;
    string whichAnim;

    int shootrange;
    float DamageRange;
	
	public int EarnCoinValue;
	
	public int DamageValue = 0;
    /// <summary>
    /// movetopos alternates between DownloadPos and UpPos during each jump.
    /// </summary>
    float newPosition;
    float movetopos;
	public int MyHealth;
	
	public GameObject Pickups;

    Vector3 BulletPos;
	
	bool PlayerCloseBy = false;
	bool Jumping = false;
	bool takingDamage = false;

    public float UpPos;
    public float DownloadPos;
	
	AudioSource MyAudio;
	
	public SkinnedMeshRenderer MyRenderer;

    public float speed;
	
	public float StoppingDist;

    public Collider MyCollider;

    bool Exploded = false;

    void Awake()
    {
        // The object tagged "Player" must exist at wake time, because every later distance and
        // message uses this transform.
        Player = GameObject.FindWithTag("Player").GetComponent<Transform>();
    }

    void Start()
    {
        Tr = transform;

        BulletPos = Tr.position + Vector3.up * 1.0f;

        Health = 0;

        fireRate = Random.Range(1, 2);

        whichAnim = "Idle";
        MyAnimation.wrapMode = WrapMode.ClampForever;

        MyAnimation[whichAnim].speed = 1.0f;
        MyAnimation.CrossFade(whichAnim);


        MyAudio = GetComponent<AudioSource>();

        shootrange = 8;
        DamageRange = 15;

        // DownloadPos is set 0.8 to 1.2 units above the starting height, and UpPos is the starting
        // height itself.
        movetopos = Tr.position.y + Random.Range(0.8f, 1.2f);
        DownloadPos = movetopos;
        UpPos = Tr.position.y;

        speed = Random.Range(2, 4);
        // Polls visibility every second, starting after one second, until the enemy is detected.
        InvokeRepeating("CheckForPlayer", 1, 1);

    }

    void CheckForPlayer()
    {
        if (MyRenderer.isVisible) //if player can see me
        {
            if (!PlayerCloseBy)
            {
                PlayerCloseBy = true;
                if (!gotSpoted)
                {
                    gotSpoted = true;
                    Player.gameObject.SendMessage("SpotZombie", SendMessageOptions.DontRequireReceiver);
                    Tr.gameObject.tag = "Zombie";
                    // The jump cycle starts with the first detection and repeats every 2 seconds.
                    InvokeRepeating("DoAJump", 0, 2);
                }
                CancelInvoke("CheckForPlayer");
            }
        }
    }
	
	void DoAJump()
    {
        StartCoroutine(Jump());
    }
	
    /// <summary>
    /// Jumping stays true for half the jump clip's length, and during that time Update moves at one
    /// third speed and leaves the animation alone.
    /// </summary>
    IEnumerator Jump()
    {
        if (!Dead)
        {
            whichAnim = "jump";
            MyAnimation.wrapMode = WrapMode.ClampForever;
            MyAnimation[whichAnim].speed = 1.0f;
            MyAnimation.CrossFade(whichAnim);

            Jumping = true;

            movetopos = DownloadPos;
        }
        // The wait runs even when the enemy is dead, but the reset is skipped in that case.
        yield return new WaitForSeconds(MyAnimation["jump"].length / 2);

        if (!Dead)
        {
            movetopos = UpPos;
            Jumping = false;
        }
    }


    bool Shooting = false;

    void Update()
    {
        if (!Dead)
        {
            if (PlayerCloseBy)
            {

                dist = Vector3.Distance(Player.position, Tr.position);
                PlayerPosNoY = Player.position;
                PlayerPosNoY.y = Tr.position.y;

                // The vertical part is dropped, so the enemy only yaws toward the player, turning
                // at most 120 degrees per second.
                Vector3 lookVect = (Player.position + Vector3.up * -1) - Tr.position;
                lookVect.y = 0.0f;
                Quaternion rot = Quaternion.LookRotation(lookVect);

                Tr.rotation = Quaternion.RotateTowards(Tr.rotation, rot, Time.deltaTime * 120);

                if (!Dead)
                {

                    Vector3 bulletrotation = Player.position - Tr.position;

                    bulletrotation.z += 1;

                    bullerPos = Tr.position;
                    bullerPos += Tr.TransformDirection(Vector3.forward * 1.5f);




                    // Within StoppingDist plus half a unit it hovers and fires; beyond that it
                    // flies toward the player.
                    if (dist <= StoppingDist + 0.5f)
                    {
                        if (Time.time > nextFire && !Shooting)
                        {
                            MyAnimation.wrapMode = WrapMode.ClampForever;
                            if (!PlayerShotAtMe)
                            {
                                fireRate = Random.Range(1, 2);
                            }
                            else
                            {
                                fireRate = Random.Range(0.5f, 1.5f);
                            }
                            // The next shot is allowed only after fireRate seconds; the range is
                            // shorter once the player has hit this enemy.
                            nextFire = Time.time + fireRate;
                            bullerPos = Tr.position + Vector3.up * 1.0f;

                            MyAnimation["attack2"].speed = 1.0f;
                            MyAnimation.CrossFade("attack2");

                            // Each shot spawns the bullet prefab one unit above the enemy with the
                            // enemy's rotation, and any damage is left to that prefab.
                            Instantiate(bullet, bullerPos, Tr.rotation);
                        }
                        else
                        {
                            if (!Jumping && !Shooting)
                            {
                                // Between shots, the unit falls back to the looping idle clip
                                // unless a jump is playing.
                                whichAnim = "Idle";
                                MyAnimation.wrapMode = WrapMode.Loop;
                                MyAnimation[whichAnim].speed = 1.0f;
                                MyAnimation.CrossFade(whichAnim);
                            }
                        }
                    }
                    else
                    {
                        if (!Jumping && !Shooting)
                        {
                            whichAnim = "move_loop";
                            MyAnimation.wrapMode = WrapMode.Loop;
                            // The move loop plays at double speed while the unit closes in.
                            MyAnimation[whichAnim].speed = 2.0f;
                            MyAnimation.CrossFade(whichAnim);
                        }

                        if (!Jumping)
                        {
                            Tr.Translate(Vector3.forward * Time.deltaTime * speed);
                        }
                        else
                        {
                            // Mid-jump the unit moves at a third of its speed, for example 1 unit
                            // per second instead of 3.
                            Tr.Translate(Vector3.forward * Time.deltaTime * speed/3);
                        }
                    }
                }

                // Z is pinned to 0 while tracking, which keeps the enemy on the gameplay plane.
                Tr.position=new Vector3(Tr.position.x,Tr.position.y,0);
            }
        }
    }
	
	
    IEnumerator Shoot(int val)
    {
        if (!Dead)
        {
            MyAnimation.wrapMode = WrapMode.ClampForever;

            g = Random.Range(0, 10);
            if (g <= 5)
            {
                whichAnim = "attack1";
            }
            else
            {
                whichAnim = "attack2";
            }
            Shooting = true;
            MyAnimation[whichAnim].speed = 1.0f;
            MyAnimation.Play(whichAnim);
        }
        yield return new WaitForSeconds(MyAnimation[whichAnim].length / 2);

        if (!Dead)
        {
            BulletPos = Tr.position + Vector3.up * 1.0f;
            Shooting = false;
        }
    }
	
	 /// <summary>
	 /// Receives damage by message; Health counts up from 0 until it reaches MyHealth.
	 /// </summary>
	 void GotHit(int val)
    {
        
			Health += val;
		PlayerShotAtMe = true;
        if (Health >= MyHealth)
        {
            if (!Dead)
            {
                Dead = true;
            StartCoroutine(PlayDead());
            Health = 0;
		// Destruction is delayed five seconds so PlayDead can finish its sequence.
		Destroy(gameObject,5);
            }

        }
        else
        {
            StartCoroutine(TakeDamage());
        }
    }

    IEnumerator TakeDamage()
    {
        if (!Dead)
        {
            takingDamage = true;
            g = Random.Range(0, 10);
            MyAnimation.wrapMode = WrapMode.ClampForever;
            if (g <= 5)
            {
                whichAnim = "damage1";
            }
            else
            {
                whichAnim = "damage2";
            }
            MyAnimation[whichAnim].speed = 1.0f;
            MyAnimation.Play(whichAnim);
            // The damage clip plays to its full length before takingDamage is cleared.
            yield return new WaitForSeconds(MyAnimation[whichAnim].length);

            takingDamage = false;
        }

    }
	 IEnumerator PlayDead()
    {
        
        MyAnimation.wrapMode = WrapMode.ClampForever;
        MyAnimation[whichAnim].speed = 2.0f;
        whichAnim = "death";

        MyAnimation.Play(whichAnim);

		
		MyAudio.PlayOneShot(DieSound);
        Player.SendMessage("CoinCollect", EarnCoinValue, SendMessageOptions.DontRequireReceiver);

        Player.SendMessage("Kills", SendMessageOptions.DontRequireReceiver);
		
		
		// Making the collider a trigger stops the dying body from blocking the player.
		MyCollider.isTrigger = true;

       
        yield return new WaitForSeconds(MyAnimation[whichAnim].length / 2);
        MyAnimation.Stop();

		 // A Rigidbody added halfway through the death clip lets the body drop under physics.
		 Tr.gameObject.AddComponent<Rigidbody>();
		 Vector3 CurPos = Tr.position;
        CurPos.y++;
        // Pickups spawn one unit above the body, using the prefab's rotation.
        Instantiate(Pickups,CurPos, Pickups.transform.rotation);
    }

    bool PlayerShotAtMe = false;

    void GameOver()
    {
        // Dead stops Update's tracking and firing, and the idle loop plays at half speed.
        Dead = true;
        whichAnim = "Idle";
        MyAnimation.wrapMode = WrapMode.Loop;
        MyAnimation[whichAnim].speed = 0.5f;
        MyAnimation.CrossFade(whichAnim);

    }

    /// <summary>
    /// An external wake-up: it resets the target height and starts the jump cycle on each switch
    /// from undetected to detected.
    /// </summary>
    void DetectedPlayerNow()
    {
        if (!PlayerCloseBy)
        {
            movetopos = DownloadPos;
            PlayerCloseBy = true;
            InvokeRepeating("DoAJump", 0, 2);
            if (!gotSpoted)
            {
                gotSpoted = true;
                Player.gameObject.SendMessage("SpotZombie", SendMessageOptions.DontRequireReceiver);
                Tr.gameObject.tag = "Zombie";
            }
        }
    }

    /// <summary>
    /// Removes the enemy immediately without reward and sends "PassedMe" to the player.
    /// </summary>
    void Die()
    {
        Dead = true;
        Player.SendMessage("PassedMe", SendMessageOptions.DontRequireReceiver);
        Health = 0;
        Destroy(gameObject);
    }

    /// <summary>
    /// Clears detection and restarts visibility polling; cancelling first avoids two concurrent
    /// repeats.
    /// </summary>
    void Respawn()
    {
        PlayerCloseBy = false;
        Dead = false;
        gotSpoted = false;
        CancelInvoke("CheckForPlayer");
        InvokeRepeating("CheckForPlayer", 1, 1);
    }
}
