/*
 * Drives one zombie. At Start it picks animation clip names at random according to ZombieType,
 * moves onto the PlayerSpawn object if there is one, and points its NavMeshAgent at the player
 * found by tag in Awake. Each Update re-targets the player and chooses idle, walk or attack by
 * distance, sending the player GotHit 1 at most once every fireRate seconds while in reach. Damage
 * arrives through GotHit, which adds to HitCount and, at 5 or more, marks the zombie Dead, removes
 * its agent and controller, plays the death clip and destroys the object three seconds later. The
 * Dead flag gates the movement, animation and attack steps in Update.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FirstPersonControlZombieRaid : MonoBehaviour 
{
    public float forwardSpeed = 4.0f;
    public float backwardSpeed = 1.0f;
    public float sidestepSpeed = 1.0f;
    public float jumpSpeed = 8.0f;
    public float inAirMultiplier = 0.25f;
    public Vector2 rotationSpeed = new Vector2(50, 25);
    public float tiltPositiveYAxis = 0.6f;
    public float tiltNegativeYAxis = 0.4f;
    public float tiltXAxisMinimum = 0.1f;

    private Transform thisTransform;
    private CharacterController character;
    private Vector3 cameraVelocity;
    private Vector3 velocity;
    private bool canJump = true;
    private Vector3 movement;

    public Transform Player;
    private Vector3 PlayerPosNoY;
    private float dist;
    public Animation MyAnim;
    private bool Dead;
    private NavMeshAgent myNavMesh; // NavMesh Agent that the zombie use to find player

    /// <summary>
    /// Clip names chosen in Start and looked up by name on MyAnim when played.
    /// </summary>
    private string mYIdel, mYHitting, mYGotHit, mYWalk, myDeath; // Animation names
    /// <summary>
    /// Accumulated damage from GotHit; the zombie dies once it reaches 5, and later hits only keep
    /// adding to it.
    /// </summary>
    private int HitCount; // hit counter
    public int ZombieType; // Type is here, use it to set anim clips
    /// <summary>
    /// Random rolls made in Start; they show in the Inspector, but Start overwrites WalkAnim and,
    /// depending on type and branch, the others.
    /// </summary>
    public int IdleAnim, HittingAnim, GotHitAnim, DeathAnim, WalkAnim; // Anim numbers 
    /// <summary>
    /// fireRate is the minimum number of seconds between attacks; nextFire holds the Time.time
    /// after which the next attack may land, and starts at 0, so the first attack in range lands at
    /// once.
    /// </summary>
    private float fireRate = 2f; // Damage time
    private float nextFire;

   public void Awake () 
   {
        // Looked up in Awake so that Player is set before Start gives the agent its destination;
        // this needs an object tagged Player in the scene when this component awakes.
        Player = GameObject.FindWithTag("Player").GetComponent(typeof(Transform)) as Transform;
   }
  public void Start () 

  {
                // animation set

        WalkAnim = Random.Range(1, 10);

        if (WalkAnim < 7)
        {
            // Type 1 keeps the plain walk clip and rolls idle, attack, hit and death; for example
            // a hit roll of 2 gives hitReaction1, 5 gives hitReaction2 and 8 gives hitReaction3.
            if (ZombieType == 1)
            {
                mYWalk = "walk";

                IdleAnim = Random.Range(1, 10);

                // Rolls of 1 to 4 give the first clip and 5 to 9 the second, a four-to-five split;
                // the same < 5 test decides every two-way choice below.
                if (IdleAnim < 5)
                    mYIdel = "Idel1";

                else
                    mYIdel = "Idle2";

                HittingAnim = Random.Range(1, 10);

                if (HittingAnim < 5)
                    mYHitting = "Attack1";

                else
                    mYHitting = "Attack2";

                GotHitAnim = Random.Range(1, 10);

                if (GotHitAnim < 3)
                    mYGotHit = "hitReaction1";

                else if (GotHitAnim < 7)
                    mYGotHit = "hitReaction2";

                else
                    mYGotHit = "hitReaction3";

                DeathAnim = Random.Range(1, 10);

                if (DeathAnim < 3)
                    myDeath = "death1";

                else if (DeathAnim < 7)
                    myDeath = "death2";

                else
                    myDeath = "death3";
            }

            if (ZombieType == 2)
            {
                // WalkAnim is rolled again here, so the value kept on the component is this second
                // roll, not the one that chose this branch.
                WalkAnim = Random.Range(1, 10);

                if (WalkAnim < 5)
                    mYWalk = "walk01";

                else
                    mYWalk = "walk02";

                mYIdel = "idle";

                HittingAnim = Random.Range(1, 10);

                if (HittingAnim < 5)
                    mYHitting = "attack";

                else
                    mYHitting = "headbutt";

                // Types 2 and 3 have fixed hit and death clips; only their walk and attack clips
                // are rolled.
                mYGotHit = "scratchidle";
                myDeath = "standup";
            }

            if (ZombieType == 3)
            {
                WalkAnim = Random.Range(1, 10);

                if (WalkAnim < 5)
                    mYWalk = "walk1";

                else
                    mYWalk = "walk2";

                mYIdel = "idle";

                HittingAnim = Random.Range(1, 10);

                if (HittingAnim < 5)
                    mYHitting = "attack1";

                else
                    mYHitting = "attack2";

                mYGotHit = "falldown";
                myDeath = "die";
            }

            if (ZombieType == 4)
            {
                WalkAnim = Random.Range(1, 10);

                if (WalkAnim < 5)
                    mYWalk = "shamble";

                else
                    mYWalk = "walk";

                mYIdel = "idle";

                HittingAnim = Random.Range(1, 10);

                if (HittingAnim < 5)
                    mYHitting = "attack1";

                else
                    mYHitting = "attack2";

                GotHitAnim = Random.Range(1, 10);

                if (GotHitAnim < 5)
                    mYGotHit = "hit1";

                else
                    mYGotHit = "hit2";

                DeathAnim = Random.Range(1, 10);

                if (DeathAnim < 5)
                    myDeath = "fallToFace";

                else
                    myDeath = "fallBack";
            }
        }

        else
            if (ZombieType == 1)
            {
                // Type 1 on a roll of 7 to 9 uses the crawl clips, with crawlIdle serving for both
                // idle and hit reaction.
                mYWalk = "crawl";
                mYIdel = "crawlIdle";
                mYHitting = "crawlAttack";
                mYGotHit = "crawlIdle";
                myDeath = "crawlDeath";
            }

            else if (ZombieType == 2)
            {
                // Types 2 to 4 repeat their first-branch choices exactly, so for them the first
                // WalkAnim roll changes nothing.
                WalkAnim = Random.Range(1, 10);

                if (WalkAnim < 5)
                    mYWalk = "walk01";

                else
                    mYWalk = "walk02";

                mYIdel = "idle";

                HittingAnim = Random.Range(1, 10);

                if (HittingAnim < 5)
                    mYHitting = "attack";

                else
                    mYHitting = "headbutt";

                mYGotHit = "scratchidle";
                myDeath = "standup";
            }

            else if (ZombieType == 3)
            {
                WalkAnim = Random.Range(1, 10);

                if (WalkAnim < 5)
                    mYWalk = "walk1";

                else
                    mYWalk = "walk2";

                mYIdel = "idle";

                HittingAnim = Random.Range(1, 10);

                if (HittingAnim < 5)
                    mYHitting = "attack1";

                else
                    mYHitting = "attack2";

                mYGotHit = "falldown";
                myDeath = "die";
            }

            else if (ZombieType == 4)
            {
                WalkAnim = Random.Range(1, 10);

                if (WalkAnim < 5)
                    mYWalk = "shamble";

                else
                    mYWalk = "walk";

                mYIdel = "idle";

                HittingAnim = Random.Range(1, 10);

                if (HittingAnim < 5)
                    mYHitting = "attack1";

                else
                    mYHitting = "attack2";

                GotHitAnim = Random.Range(1, 10);

                if (GotHitAnim < 5)
                    mYGotHit = "hit1";

                else
                    mYGotHit = "hit2";

                DeathAnim = Random.Range(1, 10);

                if (DeathAnim < 5)
                    myDeath = "fallToFace";

                else
                    myDeath = "fallBack";
            }


                    // Runs for every type after the clip choice; a ZombieType outside 1 to 4
                    // leaves the clip names unset but still goes through the setup below.
                    thisTransform = GetComponent(typeof(Transform)) as Transform; // cache transform
        
       
                character = GetComponent(typeof(CharacterController)) as CharacterController;
        
  
                // If an object named PlayerSpawn exists, the zombie is moved onto it before its
                // agent is set up; otherwise it keeps its placed position.
                GameObject PlayerSpawn = GameObject.Find("PlayerSpawn");
                if (PlayerSpawn) 
                {
                    thisTransform.position = (PlayerSpawn.transform.position);
                }

                // Needs a NavMeshAgent on this object; the first destination is the player's
                // position at Start.
                myNavMesh = thisTransform.GetComponent(typeof(NavMeshAgent)) as NavMeshAgent;// her we find the NavMeshagentand say its destination is first person player 
                myNavMesh.SetDestination(Player.position); 
  }
    /// <summary>
    /// Disabling the component stops Update, so the zombie no longer chases, switches animations by
    /// distance or attacks.
    /// </summary>
    public void OnEndGame() // If we sent the message on level end disable script
    {
        enabled = false;
    }
   public void Update () 
  {
                // Computed every frame, even after death, so the distance bands below always use
                // the current distance.
                dist = Vector3.Distance(Player.position, transform.position); // define distance var 

                // SetDestination takes a point rather than a target, so it is set again every
                // frame; without that the path would end where the player stood.
                if (!Dead)
                    myNavMesh.SetDestination(Player.position);// Zombies don't stop following us if we run away

                if (Player.position.x > transform.position.x && !Dead)
                    StartCoroutine(GotHit(5));

                // Distance bands: 40 or more idles and halts the agent, between 3.5 and 40 walks
                // and resumes it, 3.5 or less attacks. For example at 10 units the zombie walks;
                // at 3 it plays the attack clip and the agent keeps its last state.
                if (!Dead && dist >= 40)
                {
                    MyAnim.Play(mYIdel);
                    myNavMesh.Stop();
                }

                else
                    if (dist > 3.5f && !Dead && dist < 40)
                {
                    myNavMesh.Resume();
                    MyAnim.Play(mYWalk);
                }

                else
                    if (!Dead && dist <= 3.5f)
                {

                    MyAnim.Play(mYHitting);

                    // Damage is throttled by time: if an attack lands at Time.time 10, nextFire
                    // becomes 12 and the next GotHit of 1 goes out on the first frame after 12,
                    // however often the attack clip plays.
                    if (Time.time > nextFire)
                    {
                        nextFire = Time.time + fireRate;
                        // Sent with the default options, so a missing GotHit receiver on the
                        // player is reported as an error.
                        Player.gameObject.SendMessage("GotHit", 1);
                    }
                }
  }
    /// <summary>
    /// Adds val to HitCount; the first call that brings it to 5 or more kills the zombie. For
    /// example three hits of 2 give 2, 4 and 6, and the third one triggers death; a single direct
    /// grenade hit of 8 kills at once.
    /// </summary>
    public IEnumerator GotHit(int val)
    {
        HitCount = HitCount + val;

        // Dead stops a second death sequence when more hits arrive during the three-second wait.
        if (!Dead && HitCount >= 5)// number of hits need be killed 
        {
            Dead = true;
            // The agent is stopped and then destroyed; Update leaves it alone afterwards because
            // each of its agent calls checks Dead first.
            myNavMesh.Stop();
            Destroy(myNavMesh);

            MyAnim.Play(myDeath);

            Destroy(character); // prevent jerking death anims

            // The object stays for three seconds so the death clip can play before it is
            // destroyed.
            yield return new WaitForSeconds(3);

            Destroy(gameObject);

            
        }
    }
}
