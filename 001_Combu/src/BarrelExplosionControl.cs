/*
 * Places a destructible barrel at a random x whenever it is enabled. GotHit adds damage, and once
 * the total exceeds MyHealth it spawns particles at ground height and deactivates.
 */
using UnityEngine;

public class BarrelExplosionControl : MonoBehaviour
{
	private Transform 	MyTr;
	public int			MyHealth;
	private int			Health;
	public GameObject 	MyParticles;

	private Quaternion 		MyOriginalRotation;
	private Vector3 		MyOriginalVector;
	
	private float nextFire;
	private float fireRate = 1.0f;
	
	void Awake ()
	{
		MyTr = transform;
		MyOriginalRotation = MyTr.rotation;
		MyOriginalVector = MyTr.position;
		
		// Float range, so any x from -4.5 to 4.5; OnEnable runs after Awake and replaces it.
		MyTr.position = new Vector3(Random.Range(-4.5f, 4.5f), MyTr.position.y, MyTr.position.z);
	}
	
	void GotHit (int val)
	{
		Health += val;
		// Strictly greater: with MyHealth 3 it takes 4 damage to explode.
		if (Health > MyHealth)
		{	Explode();	}
		
	}
	
	void Explode ()
	{
		Vector3 PartPos = MyTr.position;
		PartPos.y = 0;
		Instantiate (MyParticles, PartPos, MyParticles.transform.rotation);
		gameObject.SetActive(false);
		
		
	}
	
	void OnEnable()
	{
		MyTr.rotation = MyOriginalRotation;
		MyTr.position = MyOriginalVector;
		// Int range excludes 5, so x is a whole number from -5 to 4.
		MyTr.position = new Vector3(Random.Range(-5,5), MyTr.position.y, MyTr.position.z);
	}
}
