/*
 * Drives a follow camera for one scene. Each frame, Update eases the camera's z toward the target
 * and, once vertical following is on, eases and clamps its y. It also reads touches for a
 * view-cycle button and, after carexploded is set, for the menu and restart buttons. Other code
 * drives it through public methods: AdjustSmoothTime raises the damping for a while, followdown
 * starts vertical following, and rotate shows the game-over screen. TotalDamage shows a star
 * rating and saves it to PlayerPrefs under a key chosen by scene name. carexploded is the shared
 * switch: once rotate or LookAtMe sets it, the view button stops responding and the end buttons
 * accept taps.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CameraControlScene013 : MonoBehaviour
{
	public Transform target;

	/// <summary>
	/// Set by rotate or LookAtMe and never cleared in this class. It turns off the view button and
	/// lets taps on menu and restart through.
	/// </summary>
	private bool carexploded;

	public GUITexture gameover;

	public GUITexture totaldamage;

	public GUITexture menu;

	public GUITexture restart;

	private int myvalueconverted;

	public AudioClip click;

	public GUITexture CameraView;

	public AudioClip camerasound;

	/// <summary>
	/// Step of the view cycle, from 1 to 4. Start sets it to 1, and each view-button tap advances
	/// it, wrapping from 4 back to 1.
	/// </summary>
	private int camerazoom;

	public GUITexture stars;

	public Texture2D[] frames;

	public AudioClip starssnd;

	/// <summary>
	/// Damping time shared by both SmoothDamp calls. The constructor sets 0.3, and Update moves it
	/// by 0.001 each frame.
	/// </summary>
	public float smoothTime;

	/// <summary>
	/// Carries the z damp's velocity from one frame to the next, as SmoothDamp requires.
	/// </summary>
	private float yVelocity;

	private float yFollowVelocity;

	private bool nomorez;

	private bool chasing;

	public ParticleEmitter smoke;

	public ParticleEmitter glassbreak;

	private bool FollowDown;

	private float height;

	public CameraControlScene013()
	{
		smoothTime = 0.3f;
	}

	public virtual void Start()
	{
		stars.enabled = false;
		gameover.enabled = false;
		totaldamage.enabled = false;
		camerazoom = 1;
	}

	public virtual void Update()
	{
		// Steps are per frame, not per second. While chasing, the value climbs until it is above
		// 0.299; otherwise it falls until it is below 0.001. Starting from 0.3, it takes about 300
		// frames to get near 0, after which the camera tracks z almost rigidly.
		if (chasing)
		{
			if (!(smoothTime > 0.299f))
			{
				smoothTime += 0.001f;
			}
		}
		else if (!(smoothTime < 0.001f))
		{
			smoothTime -= 0.001f;
		}
		float num = default(float);
		// When the target's z is exactly 0, num keeps its default of 0, so the camera's z is set
		// to 0.
		if (target.position.z != 0)
		{
			// Aims 11 units beyond the target's z; for example, a target at z 20 gives a goal of
			// 31.
			num = Mathf.SmoothDamp(((Component)this).transform.position.z, target.position.z + 11f, ref yVelocity, smoothTime);
		}
		((Component)this).transform.position = new Vector3(((Component)this).transform.position.x, ((Component)this).transform.position.y, num);
		if (FollowDown)
		{
			// Uses its own velocity, separate from the z damp above.
			float num2 = Mathf.SmoothDamp(((Component)this).transform.position.y, target.position.y + 2f, ref yFollowVelocity, smoothTime);
			((Component)this).transform.position = new Vector3(((Component)this).transform.position.x, num2, ((Component)this).transform.position.z);
			// Floor on the camera height: with the target at y 0 the goal is 2, but the camera is
			// held at 2.199.
			if (!(((Component)this).transform.position.y >= 2.199f))
			{
				float num3 = 2.199f;
				Vector3 val = ((Component)this).transform.position;
				val.y = num3;
				Vector3 position = val;
				((Component)this).transform.position = position;
			}
		}
		if (Input.touchCount <= 0)
		{
			return;
		}
		int num4 = 0;
		while (num4 < Input.touchCount)
		{
			Touch touch = Input.GetTouch(num4);
			// Only touches that have just begun count, so holding a finger down presses a button
			// once.
			if (touch.phase == TouchPhase.Began)
			{
				if (carexploded)
				{
					// menu and restart are enabled only after rotate's 6-second wait, so earlier
					// taps on them do nothing. loadmenu and restartlevel disable their own button,
					// so a second tap cannot start them again.
					if (menu.HitTest((Vector3)touch.position) && menu.enabled)
					{
						((Component)this).GetComponent<AudioSource>().PlayOneShot(click);
						StartCoroutine_Auto(loadmenu());
					}
					else if (restart.HitTest((Vector3)touch.position) && restart.enabled)
					{
						((Component)this).GetComponent<AudioSource>().PlayOneShot(click);
						StartCoroutine_Auto(restartlevel());
					}
				}
				if (CameraView.HitTest((Vector3)touch.position) && !carexploded)
				{
					((Component)this).GetComponent<AudioSource>().PlayOneShot(camerasound);
					// Step 1 sets field of view 50 and height 3, step 2 sets 60 and 5, step 3 sets
					// 50 and 4, and step 4 sets 40 and 3, then the cycle returns to step 1.
					if (camerazoom == 1)
					{
						((Component)this).GetComponent<Camera>().fieldOfView = 50f;
						height = 3f;
						camerazoom = 2;
					}
					else if (camerazoom == 2)
					{
						((Component)this).GetComponent<Camera>().fieldOfView = 60f;
						height = 5f;
						camerazoom = 3;
					}
					else if (camerazoom == 3)
					{
						((Component)this).GetComponent<Camera>().fieldOfView = 50f;
						height = 4f;
						camerazoom = 4;
					}
					else if (camerazoom == 4)
					{
						((Component)this).GetComponent<Camera>().fieldOfView = 40f;
						height = 3f;
						camerazoom = 1;
					}
				}
			}
			num4++;
		}
	}

	/// <summary>
	/// Once set, FollowDown stays on; nothing in this class turns it off.
	/// </summary>
	public virtual void followdown()
	{
		FollowDown = true;
	}

	/// <summary>
	/// Waits half a second of scaled time, then restores normal time and loads the Menu scene.
	/// </summary>
	public virtual System.Collections.IEnumerator loadmenu()
	{
		menu.enabled = false;
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 1f;
		Application.LoadLevel("Menu");
	}

	public virtual System.Collections.IEnumerator restartlevel()
	{
		restart.enabled = false;
		gameover.enabled = false;
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 1f;
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// The time scale is reset first, so the 6-second wait runs at normal speed. FadeIn is sent by
	/// name, so each of these GUI objects needs a component that has that method.
	/// </summary>
	public virtual System.Collections.IEnumerator rotate()
	{
		Time.timeScale = 1f;
		gameover.enabled = true;
		((Component)gameover).gameObject.SendMessage("FadeIn");
		carexploded = true;
		yield return new WaitForSeconds(6);
		menu.enabled = true;
		restart.enabled = true;
		((Component)menu).gameObject.SendMessage("FadeIn");
		((Component)restart).gameObject.SendMessage("FadeIn");
	}

	/// <summary>
	/// Values 1 to 3 select frames[0] to frames[2]. Any other value keeps the previous star texture
	/// but still shows it and saves the value. Scenes outside Scene01 to Scene21 save nothing. For
	/// example, 2 in Scene05 shows frames[1] and stores 2 under CaliforniaLevel2Stars.
	/// </summary>
	public virtual void TotalDamage(int val)
	{
		myvalueconverted = val;
		print((object)RuntimeServices.op_Addition("myvalueconverted = ", (object)myvalueconverted));
		if (myvalueconverted == 1)
		{
			stars.texture = (Texture)frames[0];
		}
		else if (myvalueconverted == 2)
		{
			stars.texture = (Texture)frames[1];
		}
		else if (myvalueconverted == 3)
		{
			stars.texture = (Texture)frames[2];
		}
		((Component)this).GetComponent<AudioSource>().PlayOneShot(starssnd);
		stars.enabled = true;
		switch (Application.loadedLevelName)
		{
		case "Scene01":
			PlayerPrefs.SetInt("FloridaLevel1Stars", myvalueconverted);
			break;
		case "Scene02":
			PlayerPrefs.SetInt("FloridaLevel2Stars", myvalueconverted);
			break;
		case "Scene03":
			PlayerPrefs.SetInt("FloridaLevel3Stars", myvalueconverted);
			break;
		case "Scene04":
			PlayerPrefs.SetInt("CaliforniaLevel1Stars", myvalueconverted);
			break;
		case "Scene05":
			PlayerPrefs.SetInt("CaliforniaLevel2Stars", myvalueconverted);
			break;
		case "Scene06":
			PlayerPrefs.SetInt("CaliforniaLevel3Stars", myvalueconverted);
			break;
		case "Scene07":
			PlayerPrefs.SetInt("TexasLevel1Stars", myvalueconverted);
			break;
		case "Scene08":
			PlayerPrefs.SetInt("TexasLevel2Stars", myvalueconverted);
			break;
		case "Scene09":
			PlayerPrefs.SetInt("TexasLevel3Stars", myvalueconverted);
			break;
		case "Scene10":
			PlayerPrefs.SetInt("ColoradoLevel1Stars", myvalueconverted);
			break;
		case "Scene11":
			PlayerPrefs.SetInt("ColoradoLevel2Stars", myvalueconverted);
			break;
		case "Scene12":
			PlayerPrefs.SetInt("ColoradoLevel3Stars", myvalueconverted);
			break;
		case "Scene13":
			PlayerPrefs.SetInt("NevadaLevel1Stars", myvalueconverted);
			break;
		case "Scene14":
			PlayerPrefs.SetInt("NevadaLevel2Stars", myvalueconverted);
			break;
		case "Scene15":
			PlayerPrefs.SetInt("NevadaLevel3Stars", myvalueconverted);
			break;
		case "Scene16":
			PlayerPrefs.SetInt("OhioLevel1Stars", myvalueconverted);
			break;
		case "Scene17":
			PlayerPrefs.SetInt("OhioLevel2Stars", myvalueconverted);
			break;
		case "Scene18":
			PlayerPrefs.SetInt("OhioLevel3Stars", myvalueconverted);
			break;
		case "Scene19":
			PlayerPrefs.SetInt("MissouriLevel1Stars", myvalueconverted);
			break;
		case "Scene20":
			PlayerPrefs.SetInt("MissouriLevel2Stars", myvalueconverted);
			break;
		case "Scene21":
			PlayerPrefs.SetInt("MissouriLevel3Stars", myvalueconverted);
			break;
		}
	}

	public virtual void RemoveStars()
	{
		stars.enabled = false;
	}

	public virtual void SmokeGlassBreak()
	{
		smoke.Emit();
		glassbreak.Emit();
	}

	/// <summary>
	/// Runs as a coroutine. For 3 seconds Update raises smoothTime, and after that it lowers it
	/// again.
	/// </summary>
	public virtual System.Collections.IEnumerator AdjustSmoothTime()
	{
		chasing = true;
		yield return new WaitForSeconds(3f);
		chasing = false;
	}

	/// <summary>
	/// Sets carexploded without showing the end buttons. It only turns off the view button and lets
	/// menu and restart respond once they are enabled.
	/// </summary>
	public virtual void LookAtMe()
	{
		carexploded = true;
	}
}
