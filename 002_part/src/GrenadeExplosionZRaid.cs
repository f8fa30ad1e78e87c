/*
 * Handles a thrown explosive that goes off on its first contact or three seconds after Start, and
 * is removed after eight seconds at the latest. Contact with layer 8 or 21 spawns particles at the
 * contact point and sends that object GotHit 8, with no area blast. Any other contact, and the
 * timer, run the area blast, which plays the sound, sends GotHit by layer to colliders within 3
 * units and spawns particles. hitsomething keeps a grenade that has already made a direct hit from
 * also blowing up.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GrenadeExplosionZRaid : MonoBehaviour
{
    public AudioClip explode;
    /// <summary>
    /// Radius of the OverlapSphere used by both blast paths.
    /// </summary>
    private float explosionRadius = 3;
    private bool hitsomething = false;
    private GameObject Player;
    public GameObject explosionparticles;
    private bool StartDetecting;

    public void Start ()
    {
        Player = GameObject.FindWithTag("Player");
        // Fallback lifetime; both blast paths destroy the object sooner.
        Destroy (gameObject, 8);
        StartCoroutine(ExplodeinTime());	
        StartCoroutine(WaitForSetection());	
    }
    public IEnumerator WaitForSetection()
    {
        yield return new WaitForSeconds(1);
        StartDetecting = true;
    }
    public void OnCollisionEnter (Collision collision)	
    {
                // Layers 8 and 21 take a direct hit: the particles are turned so that their up
                // axis follows the surface normal at the first contact point.
                if (collision.gameObject.layer == 8 || collision.gameObject.layer == 21)// If it hit a zombie 
                        { 
                            if (hitsomething == false)
                            {
                                hitsomething = true;
                                ContactPoint contact = collision.contacts[0];
                                Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
                                Vector3 pos = contact.point;
                                Instantiate(explosionparticles, pos, rot);

                                // DontRequireReceiver lets the grenade hit objects on these layers
                                // that have no GotHit handler without an error.
                                collision.gameObject.SendMessage("GotHit", 8, SendMessageOptions.DontRequireReceiver);

                                Destroy(gameObject);
                            }
                        }

                else //otherwise explode
                    if (hitsomething == false)
                            Explode();
    }
    public void Explode()
    {
                                if (hitsomething == false)
                                {
                                    // Needs an AudioSource on this object, whose volume sets the
                                    // clip's loudness; PlayClipAtPoint plays from a separate
                                    // point, so the sound outlives the grenade.
                                    AudioSource.PlayClipAtPoint (explode, transform.position, GetComponent<AudioSource> ().volume);

                                    Vector3 explosionPosition = transform.position;
                                    // OverlapSphere returns one entry per collider, so an object
                                    // with several colliders in range gets one GotHit per
                                    // collider: 2 for layers 8, 21 and 10, and 5 for layer 16.
                                    Collider[] colliders = Physics.OverlapSphere (explosionPosition, explosionRadius);
                                    foreach (Collider hit in colliders)
                                    {
                                        if (!hit)
                                            continue;

                                        if (hit.GetComponent<Collider>().gameObject.layer == 8 || hit.GetComponent<Collider>().gameObject.layer == 21 || hit.GetComponent<Collider>().gameObject.layer == 10)
                                            hit.SendMessage ("GotHit", 2, SendMessageOptions.DontRequireReceiver);

                                        if (hit.GetComponent<Collider>().gameObject.layer == 16)
                                            hit.SendMessage("GotHit", 5, SendMessageOptions.DontRequireReceiver);
                                    }

                                Instantiate (explosionparticles, transform.position, transform.rotation);
                                    
                                Destroy (gameObject);
                                }
    }
    public IEnumerator ExplodeinTime()
    {
         // Same blast as Explode, run three seconds after Start unless a direct hit has already
         // set hitsomething.
         yield return new WaitForSeconds(3);
         if (hitsomething == false)
            {
                AudioSource.PlayClipAtPoint(explode, transform.position, GetComponent<AudioSource>().volume); 

                Vector3 explosionPosition = transform.position;
                Collider[] colliders = Physics.OverlapSphere (explosionPosition, explosionRadius);
                foreach (Collider hit in colliders) 
                {
                    if (!hit)
                    continue;

                        if (hit.GetComponent<Collider>().gameObject.layer == 8 || hit.GetComponent<Collider>().gameObject.layer == 21 || hit.GetComponent<Collider>().gameObject.layer == 10)
                            hit.SendMessage ("GotHit", 2, SendMessageOptions.DontRequireReceiver);
    
                        if (hit.GetComponent<Collider>().gameObject.layer == 16)
                            hit.SendMessage("GotHit", 5, SendMessageOptions.DontRequireReceiver);
                }

                Instantiate(explosionparticles, transform.position, transform.rotation);
                Destroy(gameObject);
            }
    }
}
