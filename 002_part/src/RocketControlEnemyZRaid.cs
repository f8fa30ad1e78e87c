/*
 * Flies an enemy rocket that is launched with an impulse and keeps accelerating forward. Touching
 * layer 8, the player per the code's own comment, spawns the explosion at the contact point and
 * sends the tagged Player GotHit with Damage. Any other contact, or two seconds passing, runs the
 * area blast instead, which sends Player Damage minus one for each layer-8 collider within
 * explosionRadius. Die removes the rocket with only the explosion effect and no damage.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RocketControlEnemyZRaid : MonoBehaviour
{
    public Transform explosionPrefab;
    private bool hitsomething = false;
    public float explosionRadius = 3;
    public AudioClip explode;
    private GameObject Player;
    private float dist;
    public float impulseForce = 20;
    public int Damage = 3;

    public void Start ()
    {
        Player = GameObject.FindWithTag("Player");	
        // Needs a Rigidbody. The Start impulse gives the rocket its initial speed, and Update adds
        // impulseForce times deltaTime each frame, so the extra push per second stays about the
        // same at any frame rate.
        GetComponent<Rigidbody>().AddForce (transform.forward * impulseForce, ForceMode.Impulse);
        StartCoroutine(ExplodeinTime());
    }
    public void Update ()
    {
        GetComponent<Rigidbody>().AddForce (transform.forward * impulseForce * Time.deltaTime, ForceMode.Impulse);
    }
    public void OnCollisionEnter (Collision collision)	
    {
                if (collision.gameObject.layer == 8) // Check if we hit the player then stop and Deal damage
                    {
                        if (hitsomething == false)
                        {
                            hitsomething = true;
                            ContactPoint contact = collision.contacts[0];
                            Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
                            Vector3 pos = contact.point;
                            Instantiate(explosionPrefab, pos, rot);
                            // Damage goes to the tagged Player object, not to the object struck.
                            Player.SendMessage("GotHit", Damage);
                            Destroy(gameObject);
                        }
                    }

                else // explode if we hit anything else
                    Explode ();
    }
    public void Explode ()
    {
                if (hitsomething == false)
                {
                    hitsomething = true;
               
                    // Needs an AudioSource on this object for the volume.
                    AudioSource.PlayClipAtPoint (explode, transform.position, GetComponent<AudioSource> ().volume);

                    Vector3 explosionPosition = transform.position;
                    Collider[] colliders = Physics.OverlapSphere (explosionPosition, explosionRadius);
                    foreach (Collider hit in colliders) 
                            {
                                if (!hit)
                                    continue;

                                // Each layer-8 collider in range sends Player another GotHit of
                                // Damage minus one, so with Damage 3 one collider gives 2 and two
                                // colliders give 4.
                                if (hit.GetComponent<Collider>().gameObject.layer == 8)// Only deal damage if it hits the player 
                                        Player.SendMessage("GotHit", (Damage - 1));
                            }

                    Instantiate(explosionPrefab, transform.position, transform.rotation);

                    Destroy(gameObject);
                }
    }
    public IEnumerator ExplodeinTime()
    {
                 // The hitsomething check means a rocket that has already exploded does not
                 // explode again here.
                 yield return new WaitForSeconds(2);
                 if (hitsomething == false)
                    {
                        hitsomething = true;
                        AudioSource.PlayClipAtPoint(explode, transform.position, GetComponent<AudioSource>().volume); 

                        Vector3 explosionPosition = transform.position;
                        Collider[] colliders = Physics.OverlapSphere (explosionPosition, explosionRadius);
                        foreach (Collider hit in colliders) 
                                        {
                                            if (!hit)
                                                continue;

                                            if (hit.GetComponent<Collider>().gameObject.layer == 8)// only do this on player
                                                    Player.SendMessage("GotHit", (Damage - 1));
                                        }

                        Instantiate(explosionPrefab, transform.position, transform.rotation);

                        Destroy(gameObject);
                    }
    }
    /// <summary>
    /// Removes the rocket with the explosion effect only, with no sound and no damage; hitsomething
    /// keeps it from running after a blast.
    /// </summary>
    public void Die()
    {
        if (hitsomething == false)
        {
            hitsomething = true;

            Instantiate(explosionPrefab, transform.position, transform.rotation);

            Destroy(gameObject);
        }
    }
}
