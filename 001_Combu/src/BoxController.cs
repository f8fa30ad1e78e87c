/*
 * Destructible box whose Health counts down with each GotHit; at zero or below it spawns an
 * explosion and destroys itself.
 */
using UnityEngine;

public class BoxController : MonoBehaviour
{
	private Transform MyTr;
	public int Health;
	
	
	public ParticleSystem Explosion;
	
	
	void Awake ()
	{
		MyTr = transform;
	}
	
	void GotHit (int val)
	{
		Health -= val;
		
		if (Health <= 0)
		{
			Instantiate (Explosion, MyTr.position, Explosion.transform.rotation);
			Destroy (gameObject);
		}
		
		
		
    }
}
