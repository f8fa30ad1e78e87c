/*
 * Plays the WoodHit clip once on this object's AudioSource at every collision.
 */
using UnityEngine;

public class SimpleCollisionScript : MonoBehaviour {
	public AudioClip WoodHit;
	
	
	void OnCollisionEnter(Collision collision) {
        GetComponent<AudioSource>().PlayOneShot(WoodHit);
	
    }	
}
