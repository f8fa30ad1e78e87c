/*
 * Moves the player's rocket straight ahead with Translate at impulseForce units per second and
 * blows it up on its first collision or after two seconds. The blast within explosionRadius gives
 * every non-kinematic rigidbody a random velocity, destroys layer-10 objects behind landmine
 * particles, and sends GotHit with Damage to active layer-16 objects; the contact blast also
 * damages layer 17. The hitsomething flag, set by either path, stops the other path from running.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RocketControlPlayerZRaid : MonoBehaviour
{
    public Transform explosionPrefab;
    private bool hitsomething = false;
    public float explosionRadius = 3;
    private GameObject Player;
    public float impulseForce = 20;
    public GameObject explosionparticlesLandMine;
    private Transform MyTr;
    public int Damage = 5;
    public void Start ()
    {
        Player = GameObject.FindWithTag("Player");	
        MyTr = transform;
        StartCoroutine(ExplodeinTime());
    }
    public void Update ()
    {
        // Translate moves the transform directly, so the rocket's flight ignores physics forces;
        // scaling by deltaTime keeps its speed independent of frame rate.
        MyTr.Translate (Vector3.forward * Time.deltaTime * impulseForce);
    }
    public void OnCollisionEnter (Collision collision)	
    {

                if (hitsomething == false) // on impact explode
                    {
                        hitsomething = true;

                        if (collision.gameObject.GetComponent<Rigidbody>() && collision.gameObject.GetComponent<Rigidbody>().isKinematic == false)
                            collision.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-5, 5), Random.Range(1, 3), Random.Range(1, 5));

                        Explode ();
                    }
    }
    public void Explode ()
    {
        bool t = true;
        // Explode has no guard of its own; setting the flag here keeps ExplodeinTime from firing
        // when Explode is called directly.
        hitsomething = true;

        Vector3 explosionPosition = transform.position;
                    Collider[] colliders = Physics.OverlapSphere (explosionPosition, explosionRadius);

                    foreach (Collider hit in colliders) 
                    {
                        if (!hit)
                            continue;

                        if (hit.GetComponent<Collider>().gameObject.GetComponent<Rigidbody>() && hit.GetComponent<Collider>().gameObject.GetComponent<Rigidbody>().isKinematic == false)
                            hit.GetComponent<Collider>().gameObject.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-5, 5), Random.Range(1, 3), Random.Range(1, 5));

                        if (hit.GetComponent<Collider>().gameObject.layer == 17)
                            hit.gameObject.SendMessage("GotHit", Damage, SendMessageOptions.DontRequireReceiver);

                        // Layer-10 objects are not sent damage but replaced: landmine particles
                        // spawn at their position with the prefab's own rotation, and the object
                        // is destroyed.
                        if (hit.GetComponent<Collider>().gameObject.layer == 10)
                            {
                                Instantiate(explosionparticlesLandMine, hit.GetComponent<Collider>().gameObject.transform.position, explosionparticlesLandMine.gameObject.transform.rotation);
                                Destroy(hit.GetComponent<Collider>().gameObject); 
                            }

                        // The active check skips layer-16 objects that are switched off.
                        if (hit.GetComponent<Collider>().gameObject.layer == 16 && hit.GetComponent<Collider>().gameObject.active == t)
                            hit.gameObject.SendMessage("GotHit", Damage, SendMessageOptions.DontRequireReceiver);
                    }

                    Instantiate (explosionPrefab, explosionPosition, transform.rotation);

                    Destroy (gameObject);
    }
    public IEnumerator ExplodeinTime()
    {
        bool t = true;
         yield return new WaitForSeconds (2);
         
         // Unlike Explode, this path sends no GotHit to layer 17.
         if (hitsomething == false)
         {
             hitsomething = true;
             
             Vector3 explosionPosition = transform.position;
             Collider[] colliders = Physics.OverlapSphere (explosionPosition, explosionRadius);

                    foreach (Collider hit in colliders) 
                    {
                        if (!hit)
                            continue;

                        if (hit.GetComponent<Collider>().gameObject.GetComponent<Rigidbody>() && hit.GetComponent<Collider>().gameObject.GetComponent<Rigidbody>().isKinematic == false)
                            hit.GetComponent<Collider>().gameObject.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-5, 5), Random.Range(1, 3), Random.Range(1, 5));

                        if (hit.GetComponent<Collider>().gameObject.layer == 10)
                            {
                                Instantiate(explosionparticlesLandMine, hit.GetComponent<Collider>().gameObject.transform.position, explosionparticlesLandMine.gameObject.transform.rotation);
                                Destroy(hit.GetComponent<Collider>().gameObject); 
                            }

                        if (hit.GetComponent<Collider>().gameObject.layer == 16 && hit.GetComponent<Collider>().gameObject.active == t)
                            hit.gameObject.SendMessage("GotHit", Damage, SendMessageOptions.DontRequireReceiver);
                    }

                    Instantiate (explosionPrefab, transform.position, transform.rotation);



                                Destroy (gameObject);
         }
    }
}
