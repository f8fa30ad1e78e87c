/*
 * Handles the player's grenade. For two seconds after Start it moves itself forward with Translate
 * at impulseForce units per second; it explodes on its first collision, and it is removed after
 * eight seconds if it never collides. The blast pushes every non-kinematic rigidbody within 10
 * units and sends GotHit with LocalDamageValue to layers 17 and 10 and to active objects on layer
 * 16.
 */
using UnityEngine;

[System.Serializable]
public class GrenadeExplosionZRaidPlayer : MonoBehaviour
{
    public AudioClip explode;
    private float explosionRadius = 10;
    private bool hitsomething = false;
    private GameObject Player;
    public GameObject explosionparticles;
    public GameObject explosionparticlesLandMine;
    private Transform mytr;

    public float impulseForce = 15;
    public float Timer;
    public int LocalDamageValue = 5;

    public void Start ()
    {
        Destroy (gameObject, 8);
        mytr = transform;
        // With impulseForce 15 the grenade travels about 30 units before Update stops moving it.
        Timer =  Time.time + 2;
    }

    public void Update ()
    {
 if (Time.time < Timer)
        mytr.Translate (Vector3.forward * Time.deltaTime * impulseForce);	
    }
    public void OnCollisionEnter (Collision collision)	
    {

        // The struck body gets its own push before the blast, so if it is also inside the radius
        // it receives explosion force twice.
        if (collision.gameObject.GetComponent<Rigidbody>() && collision.gameObject.GetComponent<Rigidbody>().isKinematic == false)
            collision.gameObject.GetComponent<Rigidbody>().AddExplosionForce(30, mytr.position, 15);

        Explode();
    }
    /// <summary>
    /// Replaces the damage that the blast sends; it defaults to 5.
    /// </summary>
    public void DamageValue(int val)
    {
        LocalDamageValue = val;
    }
    public void Explode()
    {
        bool t = true;
        

        if (hitsomething == false)
        {
            // Set first, so a second collision in the same frame cannot run the blast again before
            // Destroy takes effect at the end of the frame.
            hitsomething = true;

            AudioSource.PlayClipAtPoint(explode, transform.position, GetComponent<AudioSource>().volume);

            Vector3 explosionPosition = transform.position;
            Collider[] colliders = Physics.OverlapSphere (explosionPosition, explosionRadius);
            foreach (Collider hit in colliders) 
            {
                if (!hit)
                    continue;

                if (hit.GetComponent<Collider>().gameObject.GetComponent<Rigidbody>() && hit.GetComponent<Collider>().gameObject.GetComponent<Rigidbody>().isKinematic == false)
                    hit.GetComponent<Collider>().gameObject.GetComponent<Rigidbody>().AddExplosionForce(30, mytr.position, 15);

                if (hit.GetComponent<Collider>().gameObject.layer == 17 || hit.GetComponent<Collider>().gameObject.layer == 10)
                    hit.gameObject.SendMessage("GotHit", LocalDamageValue, SendMessageOptions.DontRequireReceiver);

                if (hit.GetComponent<Collider>().gameObject.layer == 16 && hit.GetComponent<Collider>().gameObject.active == t)
                    hit.gameObject.SendMessage("GotHit", LocalDamageValue, SendMessageOptions.DontRequireReceiver);
            }

            Instantiate(explosionparticles, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }
}
