/*
 * Fires instant raycast shots at fireRate-second intervals from a clip, pushing hit rigidbodies,
 * placing hit particles and sending ApplyDamage up the hit object's hierarchy. Each shot records
 * its frame and re-enables the component. On that frame LateUpdate shows a randomly rotated muzzle
 * flash and loops the audio, and on a later frame it hides the flash and disables itself. Emptying
 * the clip starts Reload, which refills it after reloadTime while clips remain.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class kd : MonoBehaviour
{
	public float range = 500f;
	public int fireRate = 1;
	public float force = 10f;
	public float damage = 100f;
	private int bulletsPerClip = 40;
	private int clips = 20;
	public float reloadTime = 0.5f;
	public ParticleEmitter hitParticles;
	public Renderer muzzleFlash;
	public GUIText bullets;
	[NonSerialized]
	public static int bulletsLeft;
	private float nextFireTime;
	private int m_LastFrameShot = -1;
	public GUIText clipsleft;

	public virtual void Start()
        {
		hitParticles = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
		if ((bool)hitParticles)
		{
			(hitParticles as ParticleEmitter).emit = false;
		}

		bulletsLeft = bulletsPerClip;
	}

	public virtual void LateUpdate()
	{
		if ((bool)muzzleFlash)
		{
			if (m_LastFrameShot == Time.frameCount)
			{
				muzzleFlash.transform.localRotation = Quaternion.AngleAxis(UnityEngine.Random.value * 360, new Vector3(0, 0, 1));
				muzzleFlash.enabled = true;
				if ((bool)GetComponent<AudioSource>())
				{
					if (!GetComponent<AudioSource>().isPlaying)
						GetComponent<AudioSource>().Play();

					GetComponent<AudioSource>().loop = true;
				}
			}
			else
			{
				muzzleFlash.enabled = false;
				// The component stays off until FireOneShot enables it, so LateUpdate only runs
				// around shots.
				enabled = false;
				if ((bool)GetComponent<AudioSource>())
				{
					GetComponent<AudioSource>().loop = false;
				}
			}
		}
	}
	public virtual void bulletson()
        {
	}
	public virtual void bulletsoff()
    {
	}
	public virtual void Fire()
    {
		// The labels refresh before the empty check, so they update even when no shot can fire.
		this.bullets.text = "Charge: " + bulletsLeft;
		this.clipsleft.text = "Cont: " + clips;
		if (bulletsLeft == 0)
		{
			return;
		}
		// Intervals missed while idle are not made up: after a pause one call fires a single shot.
		if (Time.time - fireRate > nextFireTime)
		{
			// Backdating by one frame lets the loop fire at once: with fireRate 1, one shot fires
			// and nextFireTime moves about a second ahead.
			nextFireTime = Time.time - Time.deltaTime;
		}
		// Several shots can fire in one call when nextFireTime lags more than one interval behind
		// the current time.
		while (nextFireTime < Time.time && bulletsLeft != 0)
		{
			FireOneShot();
			nextFireTime += fireRate;
		}
	}

	public virtual void FireOneShot()
	{
		Vector3 direction = transform.TransformDirection(Vector3.forward);
		RaycastHit hit = new RaycastHit();
		if (Physics.Raycast(transform.position, direction, out hit, range))
		{
			if ((bool)hit.rigidbody)
			{
				hit.rigidbody.AddForceAtPosition(force * direction, hit.point);
			}
			if ((bool)hitParticles)
			{
				hitParticles.transform.position = hit.point;
				hitParticles.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
				hitParticles.Emit();
			}
			hit.collider.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
		}
		bulletsLeft--;
			m_LastFrameShot = Time.frameCount;
			enabled = true;
			if (bulletsLeft == 0)
			{
				StartCoroutine(Reload());
			}
		
	}

	public virtual IEnumerator Reload()
	{
		yield return new WaitForSeconds(reloadTime);
		if (clips > 0)
		{
			clips--;
			bulletsLeft = bulletsPerClip;
		}
	}

	public virtual int GetBulletsLeft()
        {
		return bulletsLeft;
        }
}
