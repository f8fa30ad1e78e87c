/*
 * Spawns bullet and rocket prefabs at a fixed interval while firing flags are raised.
 * StartShooting and StartShootingRocket unbox the interval, derive the audio pitch from it and
 * raise a flag. FixedUpdate instantiates a prefab each time the interval passes, and StopShooting
 * clears both flags and stops the sound.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using System;

[Serializable]
public class GunControl : MonoBehaviour
{
	private bool Shoot;
	private bool ShootRocket;
	public GameObject Bullet;
	public GameObject Rocket;
	public float fireRate = 0.5f;
	/// <summary>
	/// Bullets and rockets share this time, so when both flags are raised only the bullet fires in
	/// a given step.
	/// </summary>
	private float nextFire;
	public AudioClip RocketLaunch;
	private Vector3 rocketpos;
	private GameObject target = null;

	public virtual void FixedUpdate ()
	{ 
		if(Shoot == true)
		{   
			if (Time.time > nextFire)
			{  
				nextFire = Time.time + fireRate;
				Instantiate(Bullet, this.transform.position, this.transform.rotation);   
            }
		}

        if (ShootRocket == true)
        {
            if (Time.time > nextFire)
            {
                nextFire = Time.time + fireRate; 
                GetComponent<AudioSource> ().PlayOneShot(RocketLaunch);
                rocketpos = this.transform.position;
                // The rocket spawns 3 units back along world z, whatever the gun's facing.
                rocketpos.z = rocketpos.z - 3.0f;
                Instantiate(Rocket, rocketpos, this.transform.rotation);
            }
        }
    }   
    
    public virtual void StartShooting (object val)
    {
        fireRate = RuntimeServices.UnboxSingle(val);
        // A shorter interval gives a higher pitch: fireRate 0.5 gives pitch 0.9 here and 1.2 for
        // rockets.
        GetComponent<AudioSource>().pitch = 1 - fireRate + 0.4f;
        Shoot = true; 

        GetComponent<AudioSource>().Play();
	}

    public virtual void StartShootingRocket(object val)
    {
        fireRate = RuntimeServices.UnboxSingle(val);
        GetComponent<AudioSource>().pitch = 1 - fireRate + 0.7f;
        ShootRocket  = true; 
    }
    
    public virtual void StopShooting ()
    {
        Shoot = false;
        ShootRocket = false;
        GetComponent<AudioSource>().Stop();
	}

}
