/*
 * Plays the attached AudioSource when a collision is hard enough, scaling the volume with impact
 * speed.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Array = Boo.Lang.Runtime.RuntimeServices;
[Serializable]
public class LogoOnHitSOund : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        print("collision.relativeVelocity.magnitude " + collision.relativeVelocity.magnitude);
        // Speeds of 2 or less stay silent; a speed of 6 gives a volume of 6/15 = 0.4.
        if (!(collision.relativeVelocity.magnitude <= 2))
        {
            (GetComponent<AudioSource>()).volume = collision.relativeVelocity.magnitude / 15f;
            (GetComponent<AudioSource>()).Play();
        }

    }
}
