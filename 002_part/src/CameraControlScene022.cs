/*
 * Runs a follow camera for one scene. Every frame, Update eases the camera's z toward a point 8
 * units past the target; when vertical following is on, it also eases y and holds it at a floor.
 * Touches either step through four camera views or, once carexploded is set, press the menu or
 * restart buttons. Other code drives it from outside: AdjustSmoothTime loosens the damping for 3
 * seconds, and rotate brings in the game-over screen and, 6 seconds later, its buttons.
 * TotalDamage shows a 1 to 3 star image and saves the rating to PlayerPrefs under a key chosen by
 * the loaded scene's name, covering Scene01 to Scene30.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CameraControlScene022 : MonoBehaviour
{
	public Transform target;

	/// <summary>
	/// Becomes true in rotate or LookAtMe and stays true until the scene reloads. While it is true,
	/// the view button is ignored and the end buttons are checked.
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
	/// Current view step from 1 to 4, starting at 1 in Start.
	/// </summary>
	private int camerazoom;

	public GUITexture stars;

	public Texture2D[] frames;

	public AudioClip starssnd;

	/// <summary>
	/// Damping time used by both SmoothDamp calls. It starts at 0.3 and Update moves it 0.001 per
	/// frame toward 0.3 or toward 0, depending on chasing.
	/// </summary>
	public float smoothTime;

	/// <summary>
	/// Velocity state for the z damp, kept between frames as SmoothDamp requires.
	/// </summary>
	private float yVelocity;

	private float yFollowVelocity;

	private bool nomorez;

	/// <summary>
	/// Set only for the 3 seconds of AdjustSmoothTime.
	/// </summary>
	private bool chasing;

	public ParticleEmitter smoke;

	public ParticleEmitter glassbreak;

	private bool FollowDown;

	private float height;

	public CameraControlScene022()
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
		// The change is per frame, so its speed depends on frame rate. Falling from 0.3, it takes
		// about 300 frames before the value drops below 0.001 and the camera follows z almost
		// without lag; while chasing, it climbs back until it exceeds 0.299.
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
		// A target z of exactly 0 skips the damp, leaving num at 0, so the camera's z becomes 0.
		if (target.position.z != 0)
		{
			// The goal is the target's z plus 8; for example, a target at z 12 gives 20.
			num = Mathf.SmoothDamp(((Component)this).transform.position.z, target.position.z + 8f, ref yVelocity, smoothTime);
		}
		((Component)this).transform.position = new Vector3(((Component)this).transform.position.x, ((Component)this).transform.position.y, num);
		if (FollowDown)
		{
			// The y damp keeps its own velocity, separate from the z damp.
			float num2 = Mathf.SmoothDamp(((Component)this).transform.position.y, target.position.y + 2f, ref yFollowVelocity, smoothTime);
			((Component)this).transform.position = new Vector3(((Component)this).transform.position.x, num2, ((Component)this).transform.position.z);
			// After the damp toward the target's y plus 2, any height below 2.199 is raised to
			// 2.199. For example, a target at y -1 aims at 1, but the camera stays at 2.199.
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
			// Only touches in their first frame are handled, so a held finger does not repeat a
			// press.
			if (touch.phase == TouchPhase.Began)
			{
				// menu and restart report enabled only after rotate's wait ends, so taps on them
				// are ignored until then. Each coroutine then disables its own button, which
				// blocks a repeat start.
				if (carexploded)
				{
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
				// The view button works only before carexploded is set.
				if (CameraView.HitTest((Vector3)touch.position) && !carexploded)
				{
					((Component)this).GetComponent<AudioSource>().PlayOneShot(camerasound);
					// The four steps set field of view and height to 50 and 3, then 60 and 5, then
					// 50 and 4, then 40 and 3, with step 4 returning to step 1.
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

	public virtual void followdown()
	{
		FollowDown = true;
	}

	/// <summary>
	/// The half-second wait uses scaled time; after it, the time scale goes back to 1 before the
	/// Menu scene loads.
	/// </summary>
	public virtual System.Collections.IEnumerator loadmenu()
	{
		menu.enabled = false;
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 1f;
		Application.LoadLevel("Menu");
	}

	/// <summary>
	/// Hides restart and the game-over screen, waits half a second, then reloads the current scene
	/// at normal time scale.
	/// </summary>
	public virtual System.Collections.IEnumerator restartlevel()
	{
		restart.enabled = false;
		gameover.enabled = false;
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 1f;
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// carexploded is set before the 6-second wait, so the view button stops at once while the end
	/// buttons stay disabled until the wait ends. FadeIn is sent by name, so each target object
	/// needs a component with that method.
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
	/// 1, 2 and 3 map to frames[0], frames[1] and frames[2]. Other values keep the previous
	/// texture, yet the stars are still shown and the value is still saved. A scene name not in the
	/// switch saves nothing. For example, 3 in Scene26 shows frames[2] and stores 3 under
	/// OregonLevel2Stars.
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
		case "Scene22":
			PlayerPrefs.SetInt("VirginiaLevel1Stars", myvalueconverted);
			break;
		case "Scene23":
			PlayerPrefs.SetInt("VirginiaLevel2Stars", myvalueconverted);
			break;
		case "Scene24":
			PlayerPrefs.SetInt("VirginiaLevel3Stars", myvalueconverted);
			break;
		case "Scene25":
			PlayerPrefs.SetInt("OregonLevel1Stars", myvalueconverted);
			break;
		case "Scene26":
			PlayerPrefs.SetInt("OregonLevel2Stars", myvalueconverted);
			break;
		case "Scene27":
			PlayerPrefs.SetInt("OregonLevel3Stars", myvalueconverted);
			break;
		case "Scene28":
			PlayerPrefs.SetInt("MontanaLevel1Stars", myvalueconverted);
			break;
		case "Scene29":
			PlayerPrefs.SetInt("MontanaLevel2Stars", myvalueconverted);
			break;
		case "Scene30":
			PlayerPrefs.SetInt("MontanaLevel3Stars", myvalueconverted);
			break;
		}
	}

	/// <summary>
	/// Hides the star image that TotalDamage showed.
	/// </summary>
	public virtual void RemoveStars()
	{
		stars.enabled = false;
	}

	/// <summary>
	/// Emits one burst from each of the two particle emitters.
	/// </summary>
	public virtual void SmokeGlassBreak()
	{
		smoke.Emit();
		glassbreak.Emit();
	}

	/// <summary>
	/// Runs as a coroutine: chasing is true for 3 seconds, so smoothTime climbs during that time
	/// and falls again afterward.
	/// </summary>
	public virtual System.Collections.IEnumerator AdjustSmoothTime()
	{
		chasing = true;
		yield return new WaitForSeconds(3f);
		chasing = false;
	}

	/// <summary>
	/// Sets carexploded only: the view button stops, and menu and restart respond once they are
	/// enabled.
	/// </summary>
	public virtual void LookAtMe()
	{
		carexploded = true;
	}
}
