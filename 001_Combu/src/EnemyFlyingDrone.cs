/*
 * Drives a flying enemy that waits until its mesh is first rendered, then drifts toward a height
 * near the player, shuttles back and forth past the player on the X axis, turns toward the player
 * and fires three-round bursts when the player is within 11 units. Start polls CheckForPlayer once
 * a second to set CanAct. Update moves and aims the drone every frame and schedules the Shoot
 * coroutine through nextFire and fireRate. Shoot confirms line of sight by raycast before firing.
 * GotHit adds damage to Health and compares it with MyHealth; at that threshold it swaps the drone
 * for a ragdoll, rewards the player by message and removes the drone, while Dead gates Update and
 * Shoot.
 */
using UnityEngine;
using System.Collections;

public class EnemyFlyingDrone : MonoBehaviour
{
    public GameObject GunShotMuzzle;
    public GameObject bullet;
    bool Dead = false;
    public Transform MyTr;
    public AudioClip ShotSound;
    private Vector3 bullerPos;
    public int EarnCoinValue;
    public int DamageValue;
    public int MyHealth;
    /// <summary>
    /// Holds accumulated damage, not remaining health: it counts up from 0, set in Start, and
    /// GotHit compares it with MyHealth.
    /// </summary>
    public int Health;
    private RaycastHit hitInfo;
    public Transform Player;
    float dist;
    float nextFire;
    private float fireRate = 3f;

    public GameObject myRagDoll;

    Vector3 relativePos;
    bool PlayerShootingAtMe;

    AudioSource MyAudio;
    public float detectingDistance = 10f;

    bool LeftOfPlayer = false;

    private MeshRenderer MyRenderer;

    /// <summary>
    /// Stays false until CheckForPlayer sees the renderer visible; until then the drone still
    /// adjusts height and rotation but neither moves on X nor shoots.
    /// </summary>
    bool CanAct = false;

    bool MoveNow = true;

    bool MoveUp, MoveDown;

    public int distToPlayer = 11;
    public float shootWaitTime = 5f;
    public float MaxHeight = 5.9f;

    public float adjustFactor = 0.5f;
    float WantedPos;

    public Transform GunPoint;
    int RandAnim;

    string whichAnim;

    private void Awake()
    {
        // Runs before Start so Player is set before the first Update; a scene with no object
        // tagged Player throws here.
        Player = GameObject.FindWithTag("Player").GetComponent<Transform>();
    }

    // Use this for initialization
    void Start()
    {
        MyAudio = GetComponent<AudioSource>();
        Health = 0;
        MyRenderer = MyTr.GetComponentInChildren<MeshRenderer>();
        // The int overload of Random.Range excludes the upper bound, so this yields 2 or 3
        // seconds.
        fireRate = Random.Range(2, 4);

        // Polls once a second, starting after one second, until the drone is seen; CheckForPlayer
        // cancels the repeat itself.
        InvokeRepeating("CheckForPlayer", 1, 1);
    }

    void CheckForPlayer()
    {
        // isVisible is true once any camera renders the mesh, including the scene view in the
        // editor.
        if (MyRenderer.isVisible && !CanAct)
        {
            CanAct = true;
            CancelInvoke("CheckForPlayer");
            MyAudio.Play();
        }
    }

    bool PlayerShotAtMe = false;
    // Update is called once per frame
    void Update()
    {
        if (!Dead)
        {
            GunPoint.LookAt(Player.position + new Vector3(0, adjustFactor, 0));

            // move along the Y axis
            WantedPos = Player.position.y + Random.Range(0, 3);

            if (WantedPos > MaxHeight)
            {
                WantedPos = MaxHeight;
            }

            // Lerp with Time.deltaTime as t closes about deltaTime of the gap per frame: at y 1
            // aiming for 3 with deltaTime 0.02, y becomes 1.04. Z is pinned to 0.
            MyTr.position = new Vector3(MyTr.position.x,
                                            Mathf.Lerp(MyTr.position.y, WantedPos, Time.deltaTime),
                                            0f);

            // move along the X axis
            if (MyTr.position.x > Player.position.x)
            {
                LeftOfPlayer = false;
            }
            else
            {
                LeftOfPlayer = true;
            }

            if (CanAct)
            {
                // Right of the player it eases toward player.x + 3, left of it toward player.x −
                // 3; the flips inside each branch only hold until LeftOfPlayer is recomputed from
                // positions at the top of the next frame.
                if (!LeftOfPlayer)
                {
                    MyTr.position = new Vector3(Mathf.Lerp(MyTr.position.x,
                                                Player.position.x + 3, Time.deltaTime),
                                                MyTr.position.y,
                                                0f);

                    if (MyTr.position.x - distToPlayer <= Player.position.x)
                    {
                        LeftOfPlayer = true;
                    }
                }
                else
                {
                    MyTr.position = new Vector3(Mathf.Lerp(MyTr.position.x,
                                                Player.position.x - 3, Time.deltaTime),
                                                MyTr.position.y,
                                                0f);

                    if (MyTr.position.x + distToPlayer >= Player.position.x)
                    {
                        LeftOfPlayer = false;
                    }
                }
            }
             

            Quaternion qua = Quaternion.LookRotation(Player.position);

            Vector3 dir = Player.position + (Vector3.up * -adjustFactor) - MyTr.position;

            // A horizontal component between 0 and 12 in size is widened to 12 with the same sign,
            // e.g. −5 becomes −12, so the drone turns mostly sideways at a close player; exactly 0
            // is left as is.
            if (dir.x > -12 && dir.x < 0)
            {
                dir.x = -12;
                MoveUp = true;
            }
            else
            {
                MoveUp = false;
            }

            if (dir.x < 12 && dir.x > 0)
            {
                dir.x = 12;
                MoveDown = true;
            }
            else
            {
                MoveDown = false;
            }

            if (dir.y < -12 && dir.y < 10)
            {
                dir.y = -12;
                MoveUp = true;
            }
            else
            {
                MoveUp = false;
            }

            Quaternion dirQuaternion = Quaternion.LookRotation(dir);

            MyTr.rotation = Quaternion.RotateTowards(MyTr.rotation, dirQuaternion, Time.deltaTime * 80);

            dist = Vector3.Distance(Player.position, MyTr.position);

            if (dist < 11f && !Dead && CanAct || (PlayerShootingAtMe && dist < 11f && !Dead && CanAct))
            {
                if (Time.time > nextFire)
                {
                    // nextFire is set before the burst starts, and the three shots span about 0.4
                    // seconds, well under the 2–3 second fireRate, so bursts do not overlap.
                    nextFire = Time.time + fireRate ;
                    StartCoroutine(Shoot(DamageValue));
                }
            }
        }
    }

    IEnumerator Shoot(int val)
    {
        if (!Dead)
        {

            // Once the drone has been hit, integer Random.Range(2, 3) always yields 2, so it fires
            // at the shorter interval.
            if (!PlayerShotAtMe)
            {
                fireRate = Random.Range(2, 4);
            }
            else
            {
                fireRate =  Random.Range(2, 3);
            }

            // Fires only if a 20-unit ray from the gun point hits a collider tagged Player; any
            // other hit, or none, just refreshes LeftOfPlayer.
            if (Physics.Raycast(GunPoint.position, GunPoint.forward, out hitInfo, 20))
            {
                print("hitInfo.collider.gameObject.tag " + hitInfo.collider.gameObject.tag);
                Vector3 fwd = GunPoint.TransformDirection(Vector3.forward) * 40;
                Debug.DrawRay(GunPoint.position, fwd, Color.red);

                if (hitInfo.collider.gameObject.tag == "Player")
                {
                    print("i see with raycast player");
                    for (int i = 0; i < 3; i++)
                    {
                        relativePos = Player.position - MyTr.position;

                        Instantiate(GunShotMuzzle, GunPoint.position, GunShotMuzzle.transform.rotation);
                        Instantiate(bullet, GunPoint.position, GunPoint.rotation);

                        MyAudio.PlayOneShot(ShotSound);
                        yield return new WaitForSeconds(0.2f);
                    }
                }
                else
                {
                    if (MyTr.position.x > Player.position.x)
                    {
                        LeftOfPlayer = false;
                    }
                    else
                    {
                        LeftOfPlayer = true;
                    }
                }
            }
            else
            {
                if (MyTr.position.x > Player.position.x)
                {
                    LeftOfPlayer = false;
                }
                else
                {
                    LeftOfPlayer = true;
                }
            }

        }

    }

    void GotHit(int val)
    {
        PlayerShotAtMe = true;

        if (!Dead)
        {
            // Example: with MyHealth 3 and hits of 1, the third hit brings Health to 3 and kills
            // the drone.
            Health += val;
        }

        PlayerShootingAtMe = true;

        if (Health >= MyHealth && !Dead)
        {
            Dead = true;

            GameObject ragdoll =
            Instantiate(myRagDoll, MyTr.position,
                        myRagDoll.transform.rotation) as GameObject;

            Health = 0;

            Player.SendMessage("CoinCollect", EarnCoinValue, SendMessageOptions.DontRequireReceiver);
            Player.SendMessage("Kills", SendMessageOptions.DontRequireReceiver);

            Destroy(ragdoll.gameObject, 10);
            // Deactivating at once stops Update and running coroutines; the object is destroyed a
            // second later, while the ragdoll lasts 10 seconds.
            gameObject.SetActive(false);
            Destroy(gameObject, 1);
        }
        else
        {
            StartCoroutine(TakeDamage());
        }
    }

    bool takingDamage = false;

    IEnumerator TakeDamage()
    {
        if (!Dead && !takingDamage)
        {
            takingDamage = true;

            yield return new WaitForSeconds(1);
            takingDamage = false;
        }
    }


    void GameOver()
    {
        Dead = true;
        MyAudio.Stop();
    }

    void Die()
    {
        Dead = true;
        Health = 0;
        gameObject.SetActive(false);
    }

    void Respawn()
    {
        Dead = false;
    }
}
