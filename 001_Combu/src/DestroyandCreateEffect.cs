/*
 * Spawns a copy of the assigned particle system at this object's position on Start, then destroys
 * this object after TimeToDestroy seconds, leaving the particle copy in place.
 */
using UnityEngine;
using System.Collections;

public class DestroyandCreateEffect : MonoBehaviour {
	
	public float TimeToDestroy;
	public ParticleSystem MyParticleSystem;
	
	// Use this for initialization
	void  Start (){
			
			StartCoroutine(ShowParticle());
	}
	
	IEnumerator ShowParticle (){
		Instantiate(MyParticleSystem, transform.position , MyParticleSystem.transform.rotation);
		
		yield return new WaitForSeconds(TimeToDestroy);
		
		Destroy(gameObject);
		}

}
