/*
 * Flies an enemy rocket forward and detonates it when it touches a Player-tagged object or three
 * seconds after Start, whichever comes first. Both paths play a sound, scan a sphere of
 * explosionRadius, send Die to the Player object cached in Start if a Player-tagged collider is
 * inside, then destroy the rocket.
 */
using System;
using UnityEngine;

[Serializable]
public class RocketControlEnemy : MonoBehaviour
{
	public Transform explosionPrefab;

	/// <summary>
	/// Guards the contact-point explosion so each rocket spawns it at most once, even if several
	/// collision callbacks arrive before the deferred Destroy.
	/// </summary>
	private bool hitsomething;

	private float explosionRadius;

	public AudioClip explode;

	private GameObject Player;

	public RocketControlEnemy()
	{
		explosionRadius = 10f;
	}

	public virtual void Start()
	{
		Player = (GameObject)GameObject.FindWithTag("Player");
		// Launches at 50 units per second along the rocket's local forward axis.
		GetComponent<Rigidbody>().velocity = transform.TransformDirection((float)50 * Vector3.forward);
		StartCoroutine_Auto(ExplodeinTime());
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Player")
		{
			// Destroy inside Explode only takes effect at the end of the frame, so the lines below
			// still run and add a second explosion at the contact point.
			Explode();
			if (!hitsomething)
			{
				hitsomething = true;
				ContactPoint contactPoint = collision.contacts[0];
				Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contactPoint.normal);
				Vector3 point = contactPoint.point;
				Instantiate(explosionPrefab, point, rotation);
			}
		}
	}

	public virtual void Explode()
	{
		AudioSource.PlayClipAtPoint(explode, transform.position, GetComponent<AudioSource>().volume);
		Vector3 position = transform.position;
		Collider[] array = Physics.OverlapSphere(position, explosionRadius);
		Collider collider = null;
		int num = 0;
		Collider[] array2 = array;
		for (int length = array2.Length; num < length; num++)
		{
			collider = array2[num];
			if ((UnityEngine.Object)collider == (UnityEngine.Object)null)
			{
				continue;
			}
			if (collider.GetComponent<Collider>().gameObject.tag == "Player")
			{
				// The message goes to the Player object found in Start, not to the collider that
				// was hit.
				Player.SendMessage("Die");
				Instantiate(explosionPrefab, transform.position, transform.rotation);
			}
		}
		Destroy(gameObject);
	}

	public virtual System.Collections.IEnumerator ExplodeinTime()
	{
		yield return new WaitForSeconds((float)3);
		AudioSource.PlayClipAtPoint(explode, transform.position, GetComponent<AudioSource>().volume);
		Vector3 vector = transform.position;
		Collider[] array = Physics.OverlapSphere(vector, explosionRadius);
		Collider collider = null;
		int num = 0;
		Collider[] array2 = array;
		for (int length = array2.Length; num < length; num++)
		{
			collider = array2[num];
			if ((UnityEngine.Object)collider == (UnityEngine.Object)null)
			{
				continue;
			}
			if (collider.GetComponent<Collider>().gameObject.tag == "Player")
			{
				Player.SendMessage("Die");
				Instantiate(explosionPrefab, transform.position, transform.rotation);
			}
		}
		Destroy(gameObject);
	}

	/// <summary>
	/// Removes the rocket with an explosion but without the sound or the sphere scan.
	/// </summary>
	public virtual void Die()
	{
		Instantiate(explosionPrefab, transform.position, transform.rotation);
		Destroy(gameObject);
	}
}
