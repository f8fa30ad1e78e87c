/*
 * Drives a ground alien enemy that stays idle until it is seen on screen or told of the player,
 * then turns toward the player on the horizontal plane, advances and attacks within range.
 * CheckForPlayer polls visibility once a second and sets PlayerCloseBy, which gates all of
 * Update's chasing and attacking. GotHit counts damage upward toward MyHealth and either plays a
 * damage reaction or starts PlayDead, which pays out coins, drops pickups and destroys the object
 * after five seconds. GameOver, DetectedPlayerNow, Die and Respawn are message entry points that
 * change the Dead and detection flags from outside.
 */
using UnityEngine;
using System.Collections;

public class AlienControlMercenary : MonoBehaviour
{
    public GameObject myRagDoll;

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
	
	public ParticleEmitter myWarnning;
    public AudioClip DieSound;

    public int Bazoca = 0;

    public Animation MyAnimation;

    int g;
    string whichAnim;

    int shootrange;
    float DamageRange;
	
	public int EarnCoinValue;
	
	public int DamageValue = 0;
	
	public int MyHealth;
	
	public GameObject Pickups;
	
	float MiniMarineRestTime = 0;

    Vector3 BulletPos;

    RaycastHit hitInfo;

    void Awake()
    {
        // The object tagged "Player" must exist when this enemy wakes, because every later
        // distance, rotation and message uses this transform.
        Player = GameObject.FindWithTag("Player").GetComponent<Transform>();
    }

    void Start()
    {
        Tr = transform;

        MyAudio = GetComponent<AudioSource>();

        BulletPos = Tr.position + Vector3.up * 1.0f;

        Health = 0;

        fireRate = Random.Range(2, 3);

        // The integer overload returns 0 to 9, so idle_01 takes 0–3 (4 in 10), idle_02 takes 4–6
        // (3 in 10) and idle_03 takes 7–9 (3 in 10).
        g = Random.Range(0, 10);
        if (g <= 3)
        {
            whichAnim = "idle_01";
        }
        else if (g <= 6)
        {
            whichAnim = "idle_02";
        }
        else
        {
            whichAnim = "idle_03";
        }

        // A Bazoca value of 1 replaces the random idle with the looping "Idle" clip, and only
        // these units move and shoot in Update.
        if (Bazoca == 1)
        {

            whichAnim = "Idle";
            MyAnimation.wrapMode = WrapMode.Loop;

            MyAnimation[whichAnim].speed = 1.0f;
            MyAnimation.CrossFade(whichAnim);
        }


        if (Bazoca == 1)
        {
            shootrange = 5;
        }
        speed = Random.Range(3, 6);
        // Visibility is polled once a second, starting one second after Start, until
        // CheckForPlayer cancels its own repeat.
        InvokeRepeating("CheckForPlayer", 1, 1);

    }

    bool PlayerCloseBy = false;

    void CheckForPlayer()
    {
        // Renderer.isVisible is true while any camera renders this mesh, so the enemy only wakes
        // once it is on screen.
        if (MyRenderer.isVisible) //if player can see me
        {
            if (!PlayerCloseBy)
            {
                PlayerCloseBy = true;
                // The first detection alone tells the player, turns on the warning emitter and
                // retags the object as "Zombie"; Respawn clears this flag so it can happen again.
                if (!gotSpoted)
                {
                    gotSpoted = true;
                    Player.gameObject.SendMessage("SpotZombie", SendMessageOptions.DontRequireReceiver);
                    myWarnning.emit = true;
                    Tr.gameObject.tag = "Zombie";
                }
                CancelInvoke("CheckForPlayer");
            }
        }
    }

    bool takingDamage = false;

    AudioSource MyAudio;

    public SkinnedMeshRenderer MyRenderer;

    public float speed;

    public float StoppingDist;

    public Collider MyCollider;
    void Update()
    {
        // Nothing below runs before detection; the Z clamp at the end still runs every frame.
        if (PlayerCloseBy)
        {
            if (!Dead)
            {
                dist = Vector3.Distance(Player.position, Tr.position);

                PlayerPosNoY = Player.position;
                PlayerPosNoY.y = Tr.position.y;

                // The look vector drops its vertical part, so the enemy only yaws toward the
                // player, turning at most 120 degrees per second.
                Vector3 lookVect = (Player.position + Vector3.up * -1) - Tr.position;
                lookVect.y = 0.0f;
                Quaternion rot = Quaternion.LookRotation(lookVect);

                Tr.rotation = Quaternion.RotateTowards(Tr.rotation, rot, Time.deltaTime * 120);

                if (!Dead)
                {
                    Vector3 thisRotation = Player.position - Tr.position;

                    thisRotation.y -= 2;

                    bullerPos = Tr.position;
                    bullerPos += Vector3.up * 1.5f;

                    // Once the player has hit this enemy, the wait between shots is drawn from a
                    // shorter range.
                    if (!PlayerShotAtMe)
                    {
                        fireRate = Random.Range(2, 3);
                    }
                    else
                    {
                        fireRate = Random.Range(1f, 1.5f);
                    }

                    // CanShoot only becomes true at the end of the first tracked frame, so
                    // attacking starts one frame after detection.
                    if (CanShoot)
                    {

                        MyAnimation.wrapMode = WrapMode.ClampForever;

                        // While a damage reaction plays, the unit neither shoots nor walks.
                        if (Bazoca == 1 && !takingDamage)
                        {
                            // Within half a unit beyond StoppingDist it stands and attacks, for
                            // example with StoppingDist 4 any distance up to 4.5.
                            if (dist <= StoppingDist + 0.5f)
                            {
                                if (Time.time > nextFire)
                                {
                                    nextFire = Time.time + fireRate;

                                    // After each shot the unit waits one second before it may walk
                                    // again.
                                    MiniMarineRestTime = Time.time + 1f;
                                    StartCoroutine(Shoot(DamageValue));
                                }
                            }
                            else
                            {
                                if (!Dead)
                                {
                                    if (Time.time > MiniMarineRestTime)
                                    {
                                        MyAnimation.wrapMode = WrapMode.Loop;

                                        MyAnimation["move_loop"].speed = 1.0f;
                                        MyAnimation.CrossFade("move_loop");

                                        // Movement is along the enemy's own forward axis, which
                                        // the rotation above keeps pointed at the player.
                                        Tr.Translate(Vector3.forward * Time.deltaTime * speed);

                                    }
                                }
                            }
                        }

                    }

                    CanShoot = true;
                }
            }
        }

        // Z is pinned to 0 every frame, which keeps the enemy on the gameplay plane.
        Tr.position = new Vector3(Tr.position.x, Tr.position.y, 0);

    }
	
	
	 IEnumerator WaitForSecond()
    {
        yield return new WaitForSeconds(1);

    }

    /// <summary>
    /// Plays a random attack clip, then checks for a hit halfway through it.
    /// </summary>
    IEnumerator Shoot(int val)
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
        MyAnimation[whichAnim].speed = 1.0f;
        MyAnimation.Play(whichAnim);
        yield return new WaitForSeconds(MyAnimation[whichAnim].length / 2);

                    BulletPos = Tr.position + Vector3.up * 1.0f;
        // The ray starts one unit above the feet and reaches only StoppingDist along the facing
        // direction, so the player must be straight ahead and close.
        if (Physics.Raycast(BulletPos, Tr.forward, out hitInfo, StoppingDist))
        {
            Vector3 fwd = Tr.TransformDirection(Vector3.forward);
            fwd *= 40;
            // The debug ray is drawn 40 units long and only shows in the editor.
            Debug.DrawRay(BulletPos, fwd, Color.red);

            // Damage is only delivered to an active object tagged "Player"; anything else in the
            // way absorbs the shot.
            if (hitInfo.collider.gameObject.tag == "Player" && hitInfo.collider.gameObject.active == true)
            {
                hitInfo.collider.gameObject.SendMessage("GotHit", val, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
	
	 /// <summary>
	 /// Receives damage by message; Health counts damage taken upward from 0.
	 /// </summary>
	 void GotHit(int val)
    {
        Health += val;
		
		PlayerShotAtMe = true;
        // With MyHealth 10 and hits of 4, Health goes 4, 8, 12, so the third hit kills.
        if (Health >= MyHealth)
        {
            if (!Dead)
            {
                Dead = true;
                StartCoroutine(PlayDead());
                Health = 0;
		
			// Destruction is delayed five seconds so PlayDead can finish the animation, ragdoll
			// drop and pickup spawn.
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
            // The flag keeps overlapping hits from restarting the reaction, and it also stops
            // Update from shooting or moving until the clip ends.
            if (takingDamage == false)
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
                yield return new WaitForSeconds(MyAnimation[whichAnim].length);
                takingDamage = false;
            }
        }
    }
	
	 IEnumerator PlayDead()
    {
        
        MyAnimation.wrapMode = WrapMode.ClampForever;


        MyAnimation.wrapMode = WrapMode.ClampForever;

        whichAnim = "death";

        MyAnimation.wrapMode = WrapMode.ClampForever;
        // The death clip plays at double speed.
        MyAnimation[whichAnim].speed = 2.0f;
        MyAnimation.Play(whichAnim);
		
		MyAudio.PlayOneShot(DieSound);
	
	  Player.SendMessage("CoinCollect", EarnCoinValue, SendMessageOptions.DontRequireReceiver);
        Player.SendMessage("Kills", SendMessageOptions.DontRequireReceiver);
		
		// Making the collider a trigger stops the corpse from blocking the player.
		MyCollider.isTrigger = true;
        yield return new WaitForSeconds(MyAnimation[whichAnim].length / 2);
        MyAnimation.Stop();
		 // Adding a Rigidbody after half the death clip lets the body fall under physics.
		 Tr.gameObject.AddComponent<Rigidbody>();
		 Vector3 CurPos = Tr.position;
        CurPos.y++;
        // Pickups spawn one unit above the body, using the prefab's own rotation.
        Instantiate(Pickups,CurPos, Pickups.transform.rotation);
    }


    bool PlayerShotAtMe = false;

    void GameOver()
    {
        // Setting Dead halts all tracking in Update.
        Dead = true;
        // With 0 to 14, idle_01 takes 0–5, idle_02 takes 6–10 and idle_03 takes 11–14.
        g = Random.Range(0, 15);
        if (g <= 5)
        {
            whichAnim = "idle_01";
        }
        else if (g <= 10)
        {
            whichAnim = "idle_02";
        }
        else
        {
            whichAnim = "idle_03";
        }
        // Bazoca values 9 and 10 play the slow "Flying" loop, 1 plays "Idle" at half speed, and
        // any other value plays the random idle.
        if (Bazoca != 9 && Bazoca != 10 && Bazoca != 1)
        {
            MyAnimation.wrapMode = WrapMode.Loop;
            MyAnimation[whichAnim].speed = 1.0f;
            MyAnimation.CrossFade(whichAnim);
        }
        else if (Bazoca == 1)
        {
            whichAnim = "Idle";
            MyAnimation.wrapMode = WrapMode.Loop;
            MyAnimation[whichAnim].speed = 0.5f;
            MyAnimation.CrossFade(whichAnim);
        }
        else
        {
            MyAnimation.wrapMode = WrapMode.Loop;
            MyAnimation["Flying"].speed = 0.2f;
            MyAnimation.CrossFade("Flying");
        }

    }

    /// <summary>
    /// Detects the player without any visibility check, and does not cancel the polling, which then
    /// ends on its own once PlayerCloseBy is already set.
    /// </summary>
    void DetectedPlayerNow()
    {
        if (!PlayerCloseBy)
        {
            PlayerCloseBy = true;
            if (!gotSpoted)
            {
                gotSpoted = true;
                Player.gameObject.SendMessage("SpotZombie", SendMessageOptions.DontRequireReceiver);
                myWarnning.emit = true;
                Tr.gameObject.tag = "Zombie";
            }

        }
    }

    /// <summary>
    /// Removes the enemy at once, with no death animation or reward, and reports "PassedMe" to the
    /// player instead.
    /// </summary>
    void Die()
    {
        Dead = true;
        Player.SendMessage("PassedMe", SendMessageOptions.DontRequireReceiver);
        Health = 0;
        Destroy(gameObject);
    }

    /// <summary>
    /// Clears detection so the enemy sleeps again, and restarts polling; cancelling first prevents
    /// a doubled repeat.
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
