/*
 * Runs an alien generator that turns on its scanner object while the player is near and not far
 * below it, and blows up once the damage it takes reaches MyHealth. When it explodes it can drop a
 * key and damage a player standing close by.
 */
using UnityEngine;

public class AlienGeneratorController : MonoBehaviour
{

    public int Health = 0;

    bool Dead = false;

    Transform MyTr;
    public Transform Player;
    Vector3 PlayerPosNoY;

    float dist;
	
	public int MyHealth;

    public GameObject Explosion;
    public GameObject MyScanner;
	public GameObject Key;
	public bool GiveKey;

	bool PlayerShotAtMe = false;

    void Awake()
    {
        Player = GameObject.FindWithTag("Player").GetComponent<Transform>();

        // The scanner starts hidden, so the first Update decides whether to show it.
        MyScanner.SetActive(false);
    }

    void Start()
    {
        MyTr = transform;

    }

    void Update()
    {
        if (!Dead)
        {
            dist = Vector3.Distance(Player.position, MyTr.position);

            // The wake radius is 20, or 30 once the player has hit the generator; if the height
            // check below fails, the scanner keeps its current state.
            if (dist < 20 || (dist < 30 && PlayerShotAtMe))
            {
                if (MyTr.position.y - Player.position.y < 3)
                {
                    if (!MyScanner.activeInHierarchy)
                    {
                        MyScanner.SetActive(true);
                    }
                }
            }
            else
            {
                if (MyScanner.activeInHierarchy)
                {
                    MyScanner.SetActive(false);
                }
            }

        }
    }

    void Explode()
    {
        Instantiate(Explosion, MyTr.position, Explosion.transform.rotation);
		if(GiveKey)
		{
			Instantiate(Key,MyTr.position+Vector3.up*-2.5f, Key.transform.rotation);
		}
        // dist is the value from the last Update, and only a player within 3.5 units takes 2
        // damage.
        if (dist <= 3.5)
            Player.gameObject.SendMessage("GotHit",2);

        MyTr.gameObject.SetActive(false);
        Destroy(gameObject,1);

    }

    void GotHit(int val)
    {
		if(!Dead)
		{
			// Damage only accumulates while the generator is alive, and the first hit that reaches
			// MyHealth causes one explosion.
			Health += val;
		}
		
		PlayerShotAtMe = true;
        if (Health >= MyHealth)
        {
            if (!Dead)
            {
                Dead = true;
                Explode();
                Health = 0;
            }
        }
    }

    void GameOver()
    {
        Dead = true;

        MyScanner.SetActive(false);
    }
}
