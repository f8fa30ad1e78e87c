/*
 * Third-person follow camera for a car, plus its end-of-run screens. Each LateUpdate damps the
 * camera toward a point distance away and height above the target, pulls it in front of anything
 * on lineOfSightMask, then aims it. Once carexploded is set, the camera orbits the target instead.
 * Touch input cycles four zoom presets while driving and drives the menu and restart buttons
 * afterwards. The rotate and TotalDamage coroutines set carexploded and reveal the end UI;
 * TotalDamage also stores cash and stars in PlayerPrefs.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Third Person Camera/Spring Follow Camera")]
public class SpringFollowCamera : MonoBehaviour
{
	public Transform target;

	public float distance;

	public float height;

	public float smoothLag;

	public float maxSpeed;

	public float snapLag;

	public float clampHeadPositionScreenSpace;

	public LayerMask lineOfSightMask;

	private bool isSnapping;

	private Vector3 headOffset;

	public Vector3 centerOffset;

	/// <summary>
	/// Shared SmoothDamp speeds kept between frames; ApplySnapping reuses x and z for yaw and
	/// range.
	/// </summary>
	private Vector3 velocity;

	/// <summary>
	/// Starts huge but is recomputed from the target every LateUpdate before use.
	/// </summary>
	private float targetHeight;

	private float steercamera;

	/// <summary>
	/// Switches the camera from following to orbiting, blocks the zoom button and lets the menu and
	/// restart buttons respond once shown.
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

	private int camerazoom;

	public GUITexture stars;

	public Texture2D[] frames;

	public AudioClip starssnd;

	public SpringFollowCamera()
	{
		distance = 4f;
		height = 1f;
		smoothLag = 0.2f;
		maxSpeed = 10f;
		snapLag = 0.3f;
		clampHeadPositionScreenSpace = 0.75f;
		headOffset = Vector3.zero;
		centerOffset = Vector3.zero;
		velocity = Vector3.zero;
		targetHeight = 100000f;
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
		if (Input.touchCount > 0)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				if (touch.phase == TouchPhase.Began)
				{
					// The enabled check also stops a second tap from starting loadmenu again,
					// because loadmenu disables the button before its first wait.
					if (carexploded && menu.HitTest(touch.position) && menu.enabled)
					{
						GetComponent<AudioSource>().PlayOneShot(click);
						StartCoroutine_Auto(loadmenu());
					}
					else if (carexploded && restart.HitTest(touch.position) && restart.enabled)
					{
						GetComponent<AudioSource>().PlayOneShot(click);
						StartCoroutine_Auto(restartlevel());
					}
					if (CameraView.HitTest(touch.position) && !carexploded)
					{
						GetComponent<AudioSource>().PlayOneShot(camerasound);
						// Each tap advances the preset: 1 sets field of view 40 and height 3, 2
						// sets 50 and 5, 3 sets 40 and 4, and 4 sets 30 and 3 before wrapping to
						// 1.
						if (camerazoom == 1)
						{
							GetComponent<Camera>().fieldOfView = (float)40;
							height = 3f;
							camerazoom = 2;
						}
						else if (camerazoom == 2)
						{
							GetComponent<Camera>().fieldOfView = (float)50;
							height = 5f;
							camerazoom = 3;
						}
						else if (camerazoom == 3)
						{
							GetComponent<Camera>().fieldOfView = (float)40;
							height = 4f;
							camerazoom = 4;
						}
						else if (camerazoom == 4)
						{
							GetComponent<Camera>().fieldOfView = (float)30;
							height = 3f;
							camerazoom = 1;
						}
					}
				}
			}
		}
	}

	public virtual System.Collections.IEnumerator loadmenu()
	{
		menu.enabled = false;
		yield return new WaitForSeconds(0.5f);
		// Time scale persists across scene loads, so it is reset to 1 before leaving.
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

	public virtual void LateUpdate()
	{
		Vector3 vector = target.position + centerOffset;
		Vector3 headPos = target.position + headOffset;
		targetHeight = vector.y + height;
		ApplyPositionDamping(new Vector3(vector.x, targetHeight, vector.z));
		SetUpRotation(vector, headPos);
		if (carexploded)
		{
			// After the explosion SetUpRotation does nothing, so the camera faces the target and
			// circles it at 20 degrees per second.
			transform.LookAt(target.position);
			transform.RotateAround(target.position, Vector3.up, (float)20 * Time.deltaTime);
		}
	}

	/// <summary>
	/// Swings the camera directly behind the target by smoothing yaw toward the target's yaw and
	/// range toward distance, then applies line of sight. Once yaw is within 3 degrees, snapping
	/// ends and velocity is zeroed.
	/// </summary>
	public virtual void ApplySnapping(Vector3 targetCenter)
	{
		Vector3 position = transform.position;
		Vector3 offset = position - targetCenter;
		offset.y = 0;
		float currentDistance = offset.magnitude;
		float eulerAngles = target.eulerAngles.y;
		float y = transform.eulerAngles.y;
		y = Mathf.SmoothDampAngle(y, eulerAngles, ref velocity.x, snapLag);
		currentDistance = Mathf.SmoothDamp(currentDistance, distance, ref velocity.z, snapLag);
		Vector3 newPosition = targetCenter;
		newPosition += Quaternion.Euler((float)0, y, (float)0) * Vector3.back * currentDistance;
		newPosition.y = Mathf.SmoothDamp(position.y, targetCenter.y + height, ref velocity.y, smoothLag, maxSpeed);
		newPosition = AdjustLineOfSight(newPosition, targetCenter);
		transform.position = newPosition;
		if (!(AngleDistance(y, eulerAngles) < 3f))
		{
			return;
		}
		isSnapping = false;
		velocity = Vector3.zero;
	}

	public virtual Vector3 AdjustLineOfSight(Vector3 newPosition, Vector3 target)
	{
		RaycastHit hitInfo = default(RaycastHit);
		// If something on lineOfSightMask lies between target and wanted spot, the camera goes to
		// the hit point and its damping speeds are cleared so damping restarts from rest.
		if (Physics.Linecast(target, newPosition, out hitInfo, lineOfSightMask.value))
		{
			velocity = Vector3.zero;
			return hitInfo.point;
		}
		return newPosition;
	}

	public virtual void ApplyPositionDamping(Vector3 targetCenter)
	{
		Vector3 position = transform.position;
		Vector3 offset = position - targetCenter;
		offset.y = 0;
		// Keeps the camera's current bearing and corrects only the range: a camera 8 units east
		// with distance 4 is drawn toward 4 units east. Directly above the centre, the offset
		// normalizes to zero and the wanted spot is the centre itself.
		Vector3 wantedPosition = offset.normalized * distance + targetCenter;
		Vector3 newPosition = default(Vector3);
		newPosition.x = Mathf.SmoothDamp(position.x, wantedPosition.x, ref velocity.x, smoothLag, maxSpeed);
		newPosition.z = Mathf.SmoothDamp(position.z, wantedPosition.z, ref velocity.z, smoothLag, maxSpeed);
		newPosition.y = Mathf.SmoothDamp(position.y, targetCenter.y, ref velocity.y, smoothLag, maxSpeed);
		newPosition = AdjustLineOfSight(newPosition, targetCenter);
		transform.position = newPosition;
	}

	public virtual void SetUpRotation(Vector3 centerPos, Vector3 headPos)
	{
		if (!carexploded)
		{
			Vector3 position = transform.position;
			Vector3 offset = centerPos - position;
			Quaternion quaternion = Quaternion.LookRotation(new Vector3(offset.x, (float)0, offset.z));
			// Base pitch looks down by atan(height/distance): height 1 and distance 4 give about
			// 14 degrees.
			Vector3 relativeOffset = Vector3.forward * distance + Vector3.down * height;
			transform.rotation = quaternion * Quaternion.LookRotation(relativeOffset);
			Ray ray = GetComponent<Camera>().ViewportPointToRay(new Vector3((float)0.5, (float)0.5, (float)1));
			Ray ray2 = GetComponent<Camera>().ViewportPointToRay(new Vector3((float)0.5, clampHeadPositionScreenSpace, (float)1));
			Vector3 point = ray.GetPoint(distance);
			Vector3 point2 = ray2.GetPoint(distance);
			// Finds the degrees of view between the screen centre and the clamp line, then
			// converts them to degrees per world unit at the camera's distance.
			float num = Vector3.Angle(ray.direction, ray2.direction);
			float anglePerUnit = num / (point.y - point2.y);
			float num2 = anglePerUnit * (point.y - centerPos.y);
			// While the target centre stays within that band, no extra tilt is applied; otherwise
			// the camera pitches by the excess.
			if (num2 < num)
			{
				num2 = 0;
				return;
			}
			num2 -= num;
			transform.rotation = transform.rotation * Quaternion.Euler(0f - num2, (float)0, (float)0);
		}
	}

	public virtual float AngleDistance(float a, float b)
	{
		// Both angles are wrapped into 0..360 first, so 370 and 5 compare as 10 and 5, giving 5.
		a = Mathf.Repeat(a, (float)360);
		b = Mathf.Repeat(b, (float)360);
		return Mathf.Abs(b - a);
	}

	public virtual System.Collections.IEnumerator rotate()
	{
		yield return new WaitForSeconds((float)1);
		// Enters the exploded state and shows game over after one second; menu and restart appear
		// ten seconds later, and only then do they accept taps.
		carexploded = true;
		Time.timeScale = 1f;
		gameover.enabled = true;
		gameover.gameObject.SendMessage("FadeIn");
		yield return new WaitForSeconds((float)10);
		menu.enabled = true;
		restart.enabled = true;
		menu.gameObject.SendMessage("FadeIn");
		restart.gameObject.SendMessage("FadeIn");
	}

	public virtual System.Collections.IEnumerator TotalDamage(int val)
	{
		PlayerPrefs.SetInt("MyCash", Car.Cash);
		yield return new WaitForSeconds((float)1);
		carexploded = true;
		Time.timeScale = 1f;
		totaldamage.enabled = true;
		totaldamage.gameObject.SendMessage("FadeIn");
		myvalueconverted = val;
		print((object)("myvalueconverted = " + myvalueconverted));
		// Values 1 to 3 pick frames 0 to 2. Any other value leaves the stars texture unchanged,
		// but it is still shown and the value is still stored.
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
		stars.enabled = true;
		GetComponent<AudioSource>().PlayOneShot(starssnd);
		// Stores the rating under one key per scene, three scenes per region; scenes outside
		// Scene01 to Scene12 store nothing.
		if (Application.loadedLevelName == "Scene01")
		{
			PlayerPrefs.SetInt("FloridaLevel1Stars", myvalueconverted);
		}
		else if (Application.loadedLevelName == "Scene02")
		{
			PlayerPrefs.SetInt("FloridaLevel2Stars", myvalueconverted);
		}
		else if (Application.loadedLevelName == "Scene03")
		{
			PlayerPrefs.SetInt("FloridaLevel3Stars", myvalueconverted);
		}
		else if (Application.loadedLevelName == "Scene04")
		{
			PlayerPrefs.SetInt("CaliforniaLevel1Stars", myvalueconverted);
		}
		else if (Application.loadedLevelName == "Scene05")
		{
			PlayerPrefs.SetInt("CaliforniaLevel2Stars", myvalueconverted);
		}
		else if (Application.loadedLevelName == "Scene06")
		{
			PlayerPrefs.SetInt("CaliforniaLevel3Stars", myvalueconverted);
		}
		else if (Application.loadedLevelName == "Scene07")
		{
			PlayerPrefs.SetInt("TexasLevel1Stars", myvalueconverted);
		}
		else if (Application.loadedLevelName == "Scene08")
		{
			PlayerPrefs.SetInt("TexasLevel2Stars", myvalueconverted);
		}
		else if (Application.loadedLevelName == "Scene09")
		{
			PlayerPrefs.SetInt("TexasLevel3Stars", myvalueconverted);
		}
		else if (Application.loadedLevelName == "Scene10")
		{
			PlayerPrefs.SetInt("ColoradoLevel1Stars", myvalueconverted);
		}
		else if (Application.loadedLevelName == "Scene11")
		{
			PlayerPrefs.SetInt("ColoradoLevel2Stars", myvalueconverted);
		}
		else if (Application.loadedLevelName == "Scene12")
		{
			PlayerPrefs.SetInt("ColoradoLevel3Stars", myvalueconverted);
		}
	}

	public virtual void LookAtMe()
	{
		// Starts the orbit and locks the zoom button at once, without the delay or UI of rotate
		// and TotalDamage.
		carexploded = true;
	}
}
