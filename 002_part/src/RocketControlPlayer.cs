/*
 * Flies the player's rocket forward and detonates it on hitting an Enemy- or DeathCollider-tagged
 * object, or three seconds after Start. Either way the blast plays a sound and scans a sphere of
 * explosionRadius. For each Enemy or DeathCollider inside, it sends a damage message carrying that
 * object to the Player object cached in Start. It then destroys the rocket.
 */
using System;
using UnityEngine;

[Serializable]
public class RocketControlPlayer : MonoBehaviour
{
	public Transform explosionPrefab;

	private bool hitsomething;

	private float explosionRadius;

	public AudioClip explode;

	private GameObject Player;

	public RocketControlPlayer()
	{
		// Four times the enemy rocket's radius; both blast paths scan with it.
		explosionRadius = 40f;
	}

	public virtual void Start()
	{
		Player = (GameObject)GameObject.FindWithTag("Player");
		// Launches at 100 units per second along the rocket's local forward axis.
		GetComponent<Rigidbody>().velocity = transform.TransformDirection((float)100 * Vector3.forward);
		StartCoroutine_Auto(ExplodeinTime());
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Enemy" || collision.gameObject.tag == "DeathCollider")
		{
			// Explode only queues Destroy, so the contact-point explosion below still spawns this
			// frame.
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
			// A collider has one tag, so at most one of these two branches fires per collider.
			// Each match spawns its own explosion copy at the rocket, so three enemies in range
			// give three copies.
			if (collider.GetComponent<Collider>().gameObject.tag == "DeathCollider")
			{
				Player.SendMessage("GrenadeExplodedObsticleDamage", collider.GetComponent<Collider>().gameObject);
				Instantiate(explosionPrefab, transform.position, transform.rotation);
			}
			if (collider.GetComponent<Collider>().gameObject.tag == "Enemy")
			{
				Player.SendMessage("GrenadeExplodedEnemyDamage", collider.GetComponent<Collider>().gameObject);
				Instantiate(explosionPrefab, transform.position, transform.rotation);
			}
		}
		Destroy(gameObject);
	}

	public virtual System.Collections.IEnumerator ExplodeinTime()
	{
		// Timed fallback; if a collision already destroyed the rocket, this coroutine stops with
		// it.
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
			if (collider.GetComponent<Collider>().gameObject.tag == "DeathCollider")
			{
				Player.SendMessage("GrenadeExplodedObsticleDamage", collider.GetComponent<Collider>().gameObject);
				Instantiate(explosionPrefab, transform.position, transform.rotation);
			}
			if (collider.GetComponent<Collider>().gameObject.tag == "Enemy")
			{
				Player.SendMessage("GrenadeExplodedEnemyDamage", collider.GetComponent<Collider>().gameObject);
				Instantiate(explosionPrefab, transform.position, transform.rotation);
			}
		}
		Destroy(gameObject);
	}
}
