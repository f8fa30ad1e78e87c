/*
 * Controls a character that loops a randomly chosen idle animation, turns toward the player and,
 * once FollowMe has run, walks or runs along X toward the player until within stoppingDistance. In
 * the scene named Scene08 it starts following at once and builds a health bar from prefab under
 * the UI camera for prefab's layer. Trigger contacts on layers 20 and 24 feed GotHit. GotHit adds
 * to Damage, plays hit feedback, and shrinks and recolors the bar. Once Damage reaches MyHealth,
 * it plays the death animation and sends EngineerDied to the player.
 */
using UnityEngine;

public class EngineerControl : MonoBehaviour
{
    public Transform Player;
    public Animation MyAnimation;
    int RandAnim;
    string whichAnim;
    public int stoppingDistance = 5;
    float Dist;
    Transform MyTr;
    public float speed = 1.0f;
    public float MyHealth;
    float Damage;
    bool Dead;
    public ParticleSystem MyBlood;

    bool NavMeshActive;

    public UIProgressBar CurHealth;
    public GameObject prefab;
    private Vector3 PlayerPos;

    public AudioSource MyAudio;
    public AudioClip DeathSound;
    public AudioClip HurtSound;

    // Use this for initialization
    void Start () {
        MyTr = transform;
        MyAudio = MyTr.GetComponent<AudioSource>();
        // Integer Random.Range gives 0, 1 or 2, so idle01 is picked two times in three and idle02
        // once.
        RandAnim = Random.Range(0,3);

        if (RandAnim <= 1)
        {
            whichAnim = "idle01";
        }
        else
        {
            whichAnim = "idle02";
        }

        MyAnimation.wrapMode = WrapMode.Loop;
        MyAnimation[whichAnim].speed = 1.0f;
        MyAnimation.CrossFade(whichAnim);

        if (Application.loadedLevelName == "Scene08")
        {
            FollowMe();

            if (prefab != null)
            {
                // Find a camera for this layer
                UICamera cam = UICamera.FindCameraForLayer(prefab.layer);

                if (cam != null)
                {
                    GameObject go = cam.gameObject;

                    // Additional anchors should go on the UI root
                    UIAnchor anchor = go.GetComponent<UIAnchor>();
                    if (anchor != null) go = anchor.gameObject;

                    // Create the unit window and attach it to this camera
                    GameObject unit = Instantiate<GameObject>(prefab);
                    Transform t = unit.transform;
                    t.parent = go.transform;
                    t.localPosition = Vector3.zero;
                    t.localRotation = Quaternion.identity;
                    t.localScale = Vector3.one;

                    // GotHit writes to CurHealth on every hit, so outside Scene08 it has to be
                    // assigned in the inspector.
                    CurHealth = unit.GetComponent<UIProgressBar>();
                    CurHealth.value = 1;

                    // Assign the target
                    UnitHUD ul = unit.GetComponent<UnitHUD>();
                    if (ul != null)
                    {
                        ul.target = this.transform;
                    }
                }
                else
                {
                    Debug.LogWarning("No camera found for layer " + LayerMask.LayerToName(prefab.layer), this.gameObject);
                }
            }

        }
	}
	

	// Update is called once per frame
	void Update ()
	{
	    if (!Dead)
	    {
	        PlayerPos = Player.position;
	        PlayerPos.y = 0;

	        // Points from the player toward the engineer, so its forward faces away from the
	        // player; the Translate calls below move along negative forward, which brings it
	        // closer.
	        Vector3 lookat = MyTr.position - PlayerPos;

	        Quaternion lookDirection = Quaternion.LookRotation(lookat);
	        MyTr.rotation = Quaternion.RotateTowards(MyTr.rotation, lookDirection, Time.deltaTime * 80);

	        if (NavMeshActive)
	        {
                // Only the X gap counts. Example with stoppingDistance 5: a gap of 6 walks at
                // speed, 10 runs at three times speed, 4 idles.
                Dist = Mathf.Abs(Player.position.x - MyTr.position.x);

                if (Dist > stoppingDistance)
	            {

	                if (Dist < 8)
	                {
	                    MyAnimation.wrapMode = WrapMode.Loop;
                        MyAnimation[whichAnim].speed = 1.0f;
                        // These CrossFades run every frame while following, so they also replace
                        // the hit and act01 animations started elsewhere.
                        MyAnimation.CrossFade("walk");
	                    transform.Translate(Vector3.forward*Time.deltaTime*-speed);
	                }
	                else
	                {
	                    MyAnimation.wrapMode = WrapMode.Loop;
                        MyAnimation[whichAnim].speed = 1.0f;
                        MyAnimation.CrossFade("run");
	                    transform.Translate(Vector3.forward*Time.deltaTime*-speed*3);
	                }
	            }
	            else
	            {
                    MyAnimation.wrapMode = WrapMode.Loop;
                    MyAnimation[whichAnim].speed = 1.0f;
                    MyAnimation.CrossFade(whichAnim);
	            }   
	        }

	        MyTr.position = new Vector3(MyTr.position.x, MyTr.position.y, 0);
	    }
	}

    void FollowMe()
    {
        NavMeshActive = true;
    }

    float DamageObjectTimer;

    void OnTriggerStay(Collider other)
    {
        // Laser weapon
        if (other.gameObject.layer == 24)
        {
            // Shares DamageObjectTimer with OnTriggerEnter, so a laser deals 3 damage at most once
            // every 0.5 seconds however it touches.
            if (Time.time > DamageObjectTimer)
            {
                GotHit(3);
                MyBlood.gameObject.SetActive(true);
                MyBlood.Play();
                DamageObjectTimer = Time.time + 0.5f;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 20)
        {
            // Layer 20 contacts deal 1 damage with no cooldown and are destroyed on contact.
            GotHit(1);

            if (other.gameObject != null)
            {
                Destroy(other.gameObject);
            }

            MyBlood.gameObject.SetActive(true);
            MyBlood.Play();

        } // Laser weapon
        else if (other.gameObject.layer == 24 && Time.time > DamageObjectTimer)
        {
            GotHit(3);
            MyBlood.gameObject.SetActive(true);
            MyBlood.Play();
            DamageObjectTimer = Time.time + 0.5f;
        }

    }

    void GotHit(int val)
    {
        if (!Dead)
        {
            Damage += val;

            print("Engineer GOtHit Damage is " + Damage);

            MyAnimation.wrapMode = WrapMode.Once;
            MyAnimation[whichAnim].speed = 1.0f;
            MyAnimation.CrossFade("hit");
            MyAudio.PlayOneShot(HurtSound);

            // Example: MyHealth 10 and Damage 4 give a bar of 0.6 and, since 4 exceeds 10/3, a
            // yellow fill; Damage 6 gives 0.4 and red.
            CurHealth.value = 1f - (Damage/MyHealth);

            print("CurHealth.value = 1f - (Damage/MyHealth) " + CurHealth.value);

            if (Damage > (MyHealth/2f))
            {
                CurHealth.foregroundWidget.color = Color.red;
            }
            else if (Damage > (MyHealth/3f))
            {
                CurHealth.foregroundWidget.color = Color.yellow;
            }
        }

        // Guarded by !Dead, so the death animation, sound and EngineerDied message happen once.
        if (Damage >= MyHealth && !Dead)
        {
            Dead = true;
            MyAnimation.wrapMode = WrapMode.Once;
            MyAnimation[whichAnim].speed = 1.0f;
            MyAnimation.CrossFade("death");
            MyAudio.PlayOneShot(DeathSound);

            Player.SendMessage("EngineerDied", SendMessageOptions.DontRequireReceiver);
        }
    }

    void Applaude()
    {
        // Loops act01, which stays only while NavMeshActive is false, since following replaces it
        // the next frame.
        MyAnimation.wrapMode = WrapMode.Loop;
        MyAnimation[whichAnim].speed = 1.0f;
        MyAnimation.CrossFade("act01");
    }
}
