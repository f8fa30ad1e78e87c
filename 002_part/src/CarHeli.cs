/*
 * Drives a player vehicle that flies forward along negative z and hops between three lanes at x =
 * 7, 0 and -7, lifting or dipping in height on request. Start reads upgrade levels and progress
 * from PlayerPrefs and sets the lap target for the loaded scene. Update runs the HUD clock, speed
 * ramp and distance. FixedUpdate moves the body and eases it toward its lane and height. The lane
 * and height commands set state that FixedUpdate acts on. Repeating invokes spawn coins and
 * pickups ahead. Collisions and triggers feed that state, and a single run of Detonate ends the
 * run and banks the cash.
 */
using System.Collections.Generic;
using System;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// The required AudioSource and Rigidbody are what every GetComponent&lt;AudioSource&gt;() and
/// GetComponent&lt;Rigidbody&gt;() call in this class relies on.
/// </summary>
[System.Serializable]
[UnityEngine.RequireComponent(typeof(AudioSource))]
[UnityEngine.RequireComponent(typeof(Rigidbody))]
public class CarHeli : MonoBehaviour
{
	private float fireRate = 3f;
	/// <summary>
	/// Minimum gap in seconds between acceleration-fire bursts while airborne; Update compares it
	/// against nextFire1.
	/// </summary>
	private float fireRate1 = 0.1f;
	public AudioClip carskid;
	public AudioClip carengine;
	public AudioClip crashsmall;
	public AudioClip crashbig;
	private float countup;
	private float countdown;
	private bool braking;
	private float nextFire = 0f;
	/// <summary>
	/// Time before which no new airborne burst may fire. Update pushes it forward by fireRate1
	/// after each burst, so bursts come at most every 0.1 s.
	/// </summary>
	private float nextFire1 = 0f;

	/// <summary>
	/// Spawns a row of coins in a random lane ahead of the vehicle. While the magnet pickup is
	/// active it uses the CoinMagnite prefab instead of Coins. Once the vehicle is smashed, it
	/// cancels all repeating invokes on this component instead, which also stops the other
	/// spawners.
	/// </summary>
	public virtual void MakeCoins()
	{
		if (!smashed)
		{
			if (!MagnitizeMe)
			{
				CoinsPos.z = myTransform.position.z;
				CoinsPos.y = 10f;
				// Range(0, 10) with integers yields 0..9. Values 0-3 (4 of 10) pick x = 7, 4-6
				// pick x = -7, and 7-9 pick the middle lane.
				randpos = UnityEngine.Random.Range(0, 10);
				if (randpos < 4)
				{
					CoinsPos.x = 7f;
				}
				else if (randpos < 7)
				{
					CoinsPos.x = -7f;
				}
				else
				{
					CoinsPos.x = 0;
				}
				// The vehicle travels toward negative z, so subtracting puts the row 150 units
				// ahead. The loop's first step makes the first coin land at 170 ahead, with
				// 20-unit spacing after that.
				CoinsPos.z = CoinsPos.z - 150f;
				// The upper bound is redrawn on every pass. Indices 0-4 are below any draw from
				// 5..19, so at least 5 and at most 19 coins are made. The loop stops the first
				// time the index reaches a fresh draw.
				for (int coinIndex = 0; coinIndex < UnityEngine.Random.Range(5, 20); coinIndex++)
				{
					CoinsPos.z = CoinsPos.z - 20f;
					Instantiate(Coins, CoinsPos, Coins.transform.rotation);
				}
			}
			else
			{
				CoinsPos.z = myTransform.position.z;
				CoinsPos.y = 10f;
				randpos = UnityEngine.Random.Range(0, 10);
				if (randpos < 4)
				{
					CoinsPos.x = 7f;
				}
				else if (randpos < 7)
				{
					CoinsPos.x = -7f;
				}
				else
				{
					CoinsPos.x = 0;
				}
				CoinsPos.z = CoinsPos.z - 150f;
				// Same spacing and count rule as the plain-coin branch; only the spawned prefab
				// differs.
				for (int magnetCoinIndex = 0; magnetCoinIndex < UnityEngine.Random.Range(5, 20); magnetCoinIndex++)
				{
					CoinsPos.z = CoinsPos.z - 20f;
					Instantiate(CoinMagnite, CoinsPos, Coins.transform.rotation);
				}
			}
		}
		else
		{
			CancelInvoke();
		}
	}

	/// <summary>
	/// Places one invisibility pickup 150 units ahead in a random lane, using the same 4/3/3 lane
	/// odds as the coin rows. Once smashed, it cancels all repeating invokes instead.
	/// </summary>
	public virtual void MakeInvisible()
	{
		if (!smashed)
		{
			CoinsPos = myTransform.position;
			CoinsPos.y = 10f;
			randpos = UnityEngine.Random.Range(0, 10);
			if (randpos < 4)
			{
				CoinsPos.x = 7f;
			}
			else if (randpos < 7)
			{
				CoinsPos.x = -7f;
			}
			else
			{
				CoinsPos.x = 0;
			}
			CoinsPos.z = CoinsPos.z - 150f;
			Instantiate(PickUpInvisible, CoinsPos, PickUpInvisible.transform.rotation);
		}
		else
		{
			CancelInvoke();
		}
	}

	/// <summary>
	/// Places one magnet pickup 150 units ahead in a random lane with the same lane odds. Once
	/// smashed, it cancels all repeating invokes instead.
	/// </summary>
	public virtual void MagnitizedCoins()
	{
		if (!smashed)
		{
			CoinsPos = myTransform.position;
			CoinsPos.y = 10f;
			randpos = UnityEngine.Random.Range(0, 10);
			if (randpos < 4)
			{
				CoinsPos.x = 7f;
			}
			else if (randpos < 7)
			{
				CoinsPos.x = -7f;
			}
			else
			{
				CoinsPos.x = 0;
			}
			CoinsPos.z = CoinsPos.z - 150f;
			Instantiate(PickUpMagnitize, CoinsPos, PickUpMagnitize.transform.rotation);
		}
		else
		{
			CancelInvoke();
		}
	}

	private bool queryUserInput = true;
	/// <summary>
	/// Unboxes a boolean sent from elsewhere, for example by SendMessage. When false, Update skips
	/// all its work: clock, speed ramp, distance, the fall check and the unlock trigger.
	/// </summary>
	public virtual void SetEnableUserInput(object enableInput)
	{
		queryUserInput = RuntimeServices.UnboxBoolean(enableInput);
	}

	/// <summary>
	/// Locks the screen to landscape-left and clears any pause left over from a previous scene,
	/// both time scale and audio. It also caches the transform used throughout. CurrentCar is fixed
	/// to 1, so CarColor is 0 and Start paints the body with MyMaterial[0].
	/// </summary>
	public virtual void Awake()
	{
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = false;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		turbo1.enabled = false;
		turbo2.enabled = false;
		bought = false;
		Time.timeScale = 1f;
		AudioListener.pause = false;
		myTransform = transform;
		seconds = 0;
		secondsconverted = 0;
		minutes = 0;
		hours = 0;
		CurrentCar = 1;
		CarColor = CurrentCar - 1;
		WhichCar = "car00";
	}

	/// <summary>
	/// Starts the rotor animation, then resolves each upgradeable stat. For each stat the highest
	/// saved tier key (05 down to 01) wins, otherwise a default applies. It then sets the distance
	/// target for the scene, hides the HUD panels and loads the banked cash. Finally it starts
	/// WaitForASecond, which gates physics until the body is ready.
	/// </summary>
	public virtual void Start()
	{
		bool t = true;
		HeliFan.wrapMode = WrapMode.Loop;
		HeliFan["HeliProp"].speed = 5f;
		HeliFan.Play("HeliProp");
		changelanespeed = 0.2f;
		// Checking tier 05 first means a higher purchased tier always overrides lower ones that
		// are also saved.
		if (PlayerPrefs.HasKey("CashHow05") == t)
		{
			CoinsHowOften = PlayerPrefs.GetInt("CashHow05");
		}
		else if (PlayerPrefs.HasKey("CashHow04") == t)
		{
			CoinsHowOften = PlayerPrefs.GetInt("CashHow04");
		}
		else if (PlayerPrefs.HasKey("CashHow03") == t)
		{
			CoinsHowOften = PlayerPrefs.GetInt("CashHow03");
		}
		else if (PlayerPrefs.HasKey("CashHow02") == t)
		{
			CoinsHowOften = PlayerPrefs.GetInt("CashHow02");
		}
		else if (PlayerPrefs.HasKey("CashHow01") == t)
		{
			CoinsHowOften = PlayerPrefs.GetInt("CashHow01");
		}
		else
		{
			CoinsHowOften = 60;
		}
		if (PlayerPrefs.HasKey("CashVal05") == t)
		{
			CoinsValue = PlayerPrefs.GetInt("CashVal05");
		}
		else if (PlayerPrefs.HasKey("CashVal04") == t)
		{
			CoinsValue = PlayerPrefs.GetInt("CashVal04");
		}
		else if (PlayerPrefs.HasKey("CashVal03") == t)
		{
			CoinsValue = PlayerPrefs.GetInt("CashVal03");
		}
		else if (PlayerPrefs.HasKey("CashVal02") == t)
		{
			CoinsValue = PlayerPrefs.GetInt("CashVal02");
		}
		else if (PlayerPrefs.HasKey("CashVal01") == t)
		{
			CoinsValue = PlayerPrefs.GetInt("CashVal01");
		}
		else
		{
			CoinsValue = 5;
		}
		if (PlayerPrefs.HasKey("InvisibleHow05") == t)
		{
			PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow05");
		}
		else if (PlayerPrefs.HasKey("InvisibleHow04") == t)
		{
			PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow04");
		}
		else if (PlayerPrefs.HasKey("InvisibleHow03") == t)
		{
			PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow03");
		}
		else if (PlayerPrefs.HasKey("InvisibleHow02") == t)
		{
			PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow02");
		}
		else if (PlayerPrefs.HasKey("InvisibleHow01") == t)
		{
			PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow01");
		}
		else
		{
			PickUpInvisibleHowOften = 70;
		}
		if (PlayerPrefs.HasKey("InvisibleDur05") == t)
		{
			InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur05");
		}
		else if (PlayerPrefs.HasKey("InvisibleDur04") == t)
		{
			InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur04");
		}
		else if (PlayerPrefs.HasKey("InvisibleDur03") == t)
		{
			InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur03");
		}
		else if (PlayerPrefs.HasKey("InvisibleDur02") == t)
		{
			InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur02");
		}
		else if (PlayerPrefs.HasKey("InvisibleDur01") == t)
		{
			InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur01");
		}
		else
		{
			InvisibleDuration = 10;
		}
		if (PlayerPrefs.HasKey("MagniteHow05") == t)
		{
			PickUpMagnitizeHowOften = PlayerPrefs.GetInt("MagniteHow05");
		}
		else if (PlayerPrefs.HasKey("MagniteHow04") == t)
		{
			PickUpMagnitizeHowOften = PlayerPrefs.GetInt("MagniteHow04");
		}
		else if (PlayerPrefs.HasKey("MagniteHow03") == t)
		{
			PickUpMagnitizeHowOften = PlayerPrefs.GetInt("MagniteHow03");
		}
		else if (PlayerPrefs.HasKey("MagniteHow02") == t)
		{
			PickUpMagnitizeHowOften = PlayerPrefs.GetInt("MagniteHow02");
		}
		else if (PlayerPrefs.HasKey("MagniteHow01") == t)
		{
			PickUpMagnitizeHowOften = PlayerPrefs.GetInt("MagniteHow01");
		}
		else
		{
			PickUpMagnitizeHowOften = 40;
		}
		if (PlayerPrefs.HasKey("MagniteDur05") == t)
		{
			YieldDuration = PlayerPrefs.GetInt("MagniteDur05");
		}
		else if (PlayerPrefs.HasKey("MagniteDur04") == t)
		{
			YieldDuration = PlayerPrefs.GetInt("MagniteDur04");
		}
		else if (PlayerPrefs.HasKey("MagniteDur03") == t)
		{
			YieldDuration = PlayerPrefs.GetInt("MagniteDur03");
		}
		else if (PlayerPrefs.HasKey("MagniteDur02") == t)
		{
			YieldDuration = PlayerPrefs.GetInt("MagniteDur02");
		}
		else if (PlayerPrefs.HasKey("MagniteDur01") == t)
		{
			YieldDuration = PlayerPrefs.GetInt("MagniteDur01");
		}
		else
		{
			YieldDuration = 10;
		}
		// A scene not listed here leaves tripdistance at 0 and ShowedUnlockMessage false, so no
		// unlock message is ever shown there.
		if (Application.loadedLevelName == "Scene01" || Application.loadedLevelName == "Scene02" || Application.loadedLevelName == "Scene03")
		{
			if (Application.loadedLevelName == "Scene01")
			{
				tripdistance = 300;
				// The flag is set only if the next scene is not yet unlocked, so replaying a
				// beaten scene never shows the unlock message again.
				if (PlayerPrefs.HasKey("Scene02") != t)
				{
					ShowedUnlockMessage = true;
				}
			}
			else if (Application.loadedLevelName == "Scene02")
			{
				tripdistance = 700;
				if (PlayerPrefs.HasKey("Scene03") != t)
				{
					ShowedUnlockMessage = true;
				}
			}
			else if (Application.loadedLevelName == "Scene03")
			{
				tripdistance = 1000;
				if (PlayerPrefs.HasKey("Scene04") != t)
				{
					ShowedUnlockMessage = true;
				}
			}
		}
		else if (Application.loadedLevelName == "Scene04" || Application.loadedLevelName == "Scene05" || Application.loadedLevelName == "Scene06")
		{
			if (Application.loadedLevelName == "Scene04")
			{
				tripdistance = 1300;
				if (PlayerPrefs.HasKey("Scene05") != t)
				{
					ShowedUnlockMessage = true;
				}
			}
			else if (Application.loadedLevelName == "Scene05")
			{
				tripdistance = 1700;
				if (PlayerPrefs.HasKey("Scene06") != t)
				{
					ShowedUnlockMessage = true;
				}
			}
			else if (Application.loadedLevelName == "Scene06")
			{
				tripdistance = 2000;
				if (PlayerPrefs.HasKey("Scene07") != t)
				{
					ShowedUnlockMessage = true;
				}
			}
		}
		else if (Application.loadedLevelName == "Scene07" || Application.loadedLevelName == "Scene08" || Application.loadedLevelName == "Scene09")
		{
			if (Application.loadedLevelName == "Scene07")
			{
				tripdistance = 2300;
				if (PlayerPrefs.HasKey("Scene08") != t)
				{
					ShowedUnlockMessage = true;
				}
			}
			else if (Application.loadedLevelName == "Scene08")
			{
				tripdistance = 2700;
				if (PlayerPrefs.HasKey("Scene09") != t)
				{
					ShowedUnlockMessage = true;
				}
			}
			else if (Application.loadedLevelName == "Scene09")
			{
				tripdistance = 3000;
				if (PlayerPrefs.HasKey("Scene10") != t)
				{
					ShowedUnlockMessage = true;
				}
			}
		}
		print((("tripdistance is = " + tripdistance)));
		// Left is +7 and right is -7 in world x. These are the lane targets FixedUpdate lerps
		// toward.
		leftposition = 7f;
		rightposition = -7f;
		LeftOrRight = "Middle";
		YieldGUI.SetActive(false);
		InvisibleGUI.SetActive(false);
		finishlinestats.SetActive(false);
		unlocknextmission.SetActive(false);
		carbody.material.mainTexture = MyMaterial[CarColor];
		// Creates the Cash key with 0 on first launch, so later reads of the key always find it.
		if (PlayerPrefs.HasKey("Cash") == t)
		{
			Cash = PlayerPrefs.GetInt("Cash");
		}
		else
		{
			Cash = 0;
			PlayerPrefs.SetInt("Cash", Cash);
		}
		CoinsGUI.text = (("" + Cash));
		carsleft = 0;
		lastPosition = myTransform.position;
		groundDustEffect.GetComponent<ParticleEmitter>().emit = false;
		print((("CurrentCar = " + CurrentCar)));
		// Moves only the y of the rigidbody's centre of mass to cogY and keeps x and z as the
		// physics engine computed them.
		float centerY = cogY;
		Vector3 centerOfMass = GetComponent<Rigidbody>().centerOfMass;
		float setY;
		centerOfMass.y = (setY = centerY);
		Vector3 setCenter;
		GetComponent<Rigidbody>().centerOfMass = (setCenter = centerOfMass);
		// For the first second FixedUpdate zeroes velocity each step. The clock is then restarted
		// from the moment the vehicle becomes ready.
		StartCoroutine_Auto(WaitForASecond());
		curseconds = Time.time;
		actualFlyingSpeed = 0;
		minutes = 0;
		hours = 0;
	}

	/// <summary>
	/// Per-frame HUD and progress work, skipped entirely while user input is disabled.
	/// </summary>
	public virtual void Update()
	{
		if (queryUserInput)
		{
			// seconds is elapsed time minus the minutes already counted, and minutes goes up by at
			// most one per frame. With 125 s elapsed and minutes at 0, it takes two frames:
			// seconds 125 makes minutes 1, seconds 65 makes minutes 2, then seconds settles at 5.
			seconds = (int)(Time.time - curseconds - 60 * minutes);
			// The seconds shown on the HUD come straight from elapsed modulo 60 and are not
			// zero-padded, so 2 minutes 5 seconds displays as "2:5".
			secondsconverted = (int)((Time.time - curseconds) % 60);
			if (seconds >= 60)
			{
				minutes++;
			}
			if (minutes >= 60)
			{
				minutes = 0;
				hours++;
			}
			curtime.text = (((("" + minutes) + ":") + secondsconverted));
			// Dropping below y = -5 ends the run. Detonate guards itself with smashed, so the
			// repeated calls while falling do nothing more.
			if (!(myTransform.position.y >= -5f) && !smashed)
			{
				StartCoroutine_Auto(Detonate());
			}
			// Distance is the sum of per-frame displacement lengths, so vertical and sideways
			// movement count too.
			distanceTravelled += (float)((myTransform.position - lastPosition).magnitude);
			// The speed ramp is not scaled by deltaTime and its step grows with time since start.
			// At 2 s elapsed each frame adds 0.4. The step is added whenever the speed is not
			// above FlyingSpeed, so the last step can overshoot the target.
			if (!(actualFlyingSpeed > FlyingSpeed))
			{
				actualFlyingSpeed += (Time.time - curseconds) / 5f;
			}
			myspeed = (int)(actualFlyingSpeed);
			myspeedgui.text = ((("" + myspeed) + "/kmh"));
			lastPosition = myTransform.position;
			// trip is distanceTravelled / 100 rounded to one decimal. For example, 12346 units
			// gives 1234.6, which rounds to 1235 and becomes 123.5 km.
			trip = Mathf.Round(distanceTravelled / 100 * 10f) / 10f;
			// Fires once per run: the flag is cleared straight after the coroutine starts.
			if (!(trip <= tripdistance) && ShowedUnlockMessage)
			{
				StartCoroutine_Auto(ShowUnlockMessage());
				ShowedUnlockMessage = false;
			}
			mySpeedGUI.text = ((("" + trip) + "km"));
			// flying is set by UpdateWheels whenever a wheel is off the ground while this
			// component is enabled.
			if (flying && !(Time.time <= nextFire1))
			{
				nextFire1 = Time.time + fireRate1;
				accelerationfire.Emit();
			}
			if (!(steer <= 1))
			{
				steer = 1;
			}
			if (!(steer >= -1))
			{
				steer = -1;
			}
			// While intact, these inputs are forced every frame, so the steer clamp above only
			// affects values set between frames.
			if (!smashed)
			{
				motor = 1;
				steer = 0;
				brake = 0;
			}
		}
	}

	/// <summary>
	/// Moves the lane state one step toward the right, where x = -7. It stays put if already Right.
	/// FixedUpdate does the actual movement.
	/// </summary>
	public virtual void GoRight()
	{
		if (!smashed)
		{
			if (LeftOrRight == "Middle")
			{
				LeftOrRight = "Right";
			}
			else if (LeftOrRight == "Left")
			{
				LeftOrRight = "Middle";
			}
			// The camera message names the opposite direction from the lane change; GoLeft does
			// the mirror image.
			camera1.SendMessage("RotateLeft");
			accelerationfire.Emit();
			GetComponent<AudioSource>().pitch = 1f;
			GetComponent<AudioSource>().volume = 1f;
			GetComponent<AudioSource>().PlayOneShot(accelerationexplode);
		}
	}

	public virtual void GoLeft()
	{
		if (!smashed)
		{
			if (LeftOrRight == "Middle")
			{
				LeftOrRight = "Left";
			}
			else if (LeftOrRight == "Right")
			{
				LeftOrRight = "Middle";
			}
			camera1.SendMessage("RotateRight");
			accelerationfire.Emit();
			GetComponent<AudioSource>().pitch = 1f;
			GetComponent<AudioSource>().volume = 1f;
			GetComponent<AudioSource>().PlayOneShot(accelerationexplode);
		}
	}

	/// <summary>
	/// Starts a one-second climb toward y = 13 unless one is already running or the vehicle is
	/// smashed. FixedUpdate clears goup once the timer lapses.
	/// </summary>
	public virtual void GoUp()
	{
		if (!goup && !smashed)
		{
			gouptimer = Time.time + 1f;
			goup = true;
			accelerationfire.Emit();
			GetComponent<AudioSource>().pitch = 1f;
			GetComponent<AudioSource>().volume = 1f;
			GetComponent<AudioSource>().PlayOneShot(accelerationexplode);
		}
	}

	/// <summary>
	/// Starts a one-second dive toward y = 3 under the same rules as GoUp, using godown and
	/// godowntimer.
	/// </summary>
	public virtual void GoDown()
	{
		if (!godown && !smashed)
		{
			godowntimer = Time.time + 1f;
			godown = true;
			accelerationfire.Emit();
			GetComponent<AudioSource>().pitch = 1f;
			GetComponent<AudioSource>().volume = 1f;
			GetComponent<AudioSource>().PlayOneShot(accelerationexplode);
		}
	}

	/// <summary>
	/// Pauses all audio; nothing here changes the time scale.
	/// </summary>
	public virtual void Menu()
	{
		GetComponent<AudioSource>().PlayOneShot(click);
		AudioListener.pause = true;
	}

	/// <summary>
	/// Plays the click and reloads the current scene after the delay in loadrestart.
	/// </summary>
	public virtual void Restart()
	{
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot(click);
		StartCoroutine_Auto(loadrestart());
	}

	/// <summary>
	/// Marks the next scene as unlocked in PlayerPrefs, shows the banner for five seconds, then
	/// calls WinGame to save cash. For example, Scene03 writes the key Scene04.
	/// </summary>
	public virtual System.Collections.IEnumerator ShowUnlockMessage()
	{
		if (Application.loadedLevelName == "Scene01")
		{
			PlayerPrefs.SetInt("Scene02", 1);
		}
		else if (Application.loadedLevelName == "Scene02")
		{
			PlayerPrefs.SetInt("Scene03", 1);
		}
		else if (Application.loadedLevelName == "Scene03")
		{
			PlayerPrefs.SetInt("Scene04", 1);
		}
		else if (Application.loadedLevelName == "Scene04")
		{
			PlayerPrefs.SetInt("Scene05", 1);
		}
		else if (Application.loadedLevelName == "Scene05")
		{
			PlayerPrefs.SetInt("Scene06", 1);
		}
		else if (Application.loadedLevelName == "Scene06")
		{
			PlayerPrefs.SetInt("Scene07", 1);
		}
		else if (Application.loadedLevelName == "Scene07")
		{
			PlayerPrefs.SetInt("Scene08", 1);
		}
		else if (Application.loadedLevelName == "Scene08")
		{
			PlayerPrefs.SetInt("Scene09", 1);
		}
		else if (Application.loadedLevelName == "Scene09")
		{
			PlayerPrefs.SetInt("Scene10", 1);
		}
		unlocknextmission.SetActive(true);
		// WaitForSeconds runs on scaled time, so this delay only elapses while the time scale is
		// above zero.
		yield return new WaitForSeconds((float)5);
		unlocknextmission.SetActive(false);
		WinGame();
	}

	/// <summary>
	/// Moves the body each physics step. It eases height, keeps the vehicle in its lane band, caps
	/// its climb rate and snaps it into a lane once smashed.
	/// </summary>
	public virtual void FixedUpdate()
	{
		// Both height blocks run every step. With only the up timer active, a body at y = 8 is
		// pulled to 9 toward 13, then to 8.8 toward 8 in the same step, because changelanespeed is
		// 0.2.
		if (!(gouptimer <= Time.time) && !smashed)
		{
			float newY = Mathf.Lerp(myTransform.position.y, 13f, changelanespeed);
			Vector3 pos = myTransform.position;
			float setY;
			pos.y = (setY = newY);
			Vector3 setPos;
			myTransform.position = (setPos = pos);
		}
		else if (!smashed)
		{
			goup = false;
			float newY = Mathf.Lerp(myTransform.position.y, 8f, changelanespeed);
			Vector3 pos = myTransform.position;
			float setY;
			pos.y = (setY = newY);
			Vector3 setPos;
			myTransform.position = (setPos = pos);
		}
		if (!(godowntimer <= Time.time) && !smashed)
		{
			float newY = Mathf.Lerp(myTransform.position.y, 3f, changelanespeed);
			Vector3 pos = myTransform.position;
			float setY;
			pos.y = (setY = newY);
			Vector3 setPos;
			myTransform.position = (setPos = pos);
		}
		else if (!smashed)
		{
			godown = false;
			float newY = Mathf.Lerp(myTransform.position.y, 8f, changelanespeed);
			Vector3 pos = myTransform.position;
			float setY;
			pos.y = (setY = newY);
			Vector3 setPos;
			myTransform.position = (setPos = pos);
		}
		// Once smashed, x snaps straight to the current lane's position with no easing, and motor
		// and brake switch to stopped.
		if (smashed)
		{
			motor = 0;
			brake = 1f;
			if (LeftOrRight == "Right")
			{
				float newX = -7f;
				Vector3 pos = myTransform.position;
				float setX;
				pos.x = (setX = newX);
				Vector3 setPos;
				myTransform.position = (setPos = pos);
			}
			else if (LeftOrRight == "Left")
			{
				float newX = 7f;
				Vector3 pos = myTransform.position;
				float setX;
				pos.x = (setX = newX);
				Vector3 setPos;
				myTransform.position = (setPos = pos);
			}
			else if (LeftOrRight == "Middle")
			{
				float newX = 0;
				Vector3 pos = myTransform.position;
				float setX;
				pos.x = (setX = newX);
				Vector3 setPos;
				myTransform.position = (setPos = pos);
			}
		}
		else
		{
			motor = 1;
			steer = 0;
			brake = 0;
			// Moves along local negative z by actualFlyingSpeed units per second. Resetting
			// rotation to identity below keeps this along world negative z.
			transform.Translate(Vector3.forward * Time.deltaTime * -actualFlyingSpeed);
			// Clamps x to the lane band [-7, 7] after the forward move.
			if (!(myTransform.position.x >= -7f))
			{
				float newX = -7f;
				Vector3 pos = myTransform.position;
				float setX;
				pos.x = (setX = newX);
				Vector3 setPos;
				myTransform.position = (setPos = pos);
			}
			else if (!(myTransform.position.x <= 7f))
			{
				float newX = 7f;
				Vector3 pos = myTransform.position;
				float setX;
				pos.x = (setX = newX);
				Vector3 setPos;
				myTransform.position = (setPos = pos);
			}
			myTransform.rotation = Quaternion.identity;
		}
		// Before WaitForASecond sets CarIsReady, velocity is zeroed every step. After that, only
		// upward velocity is capped at 5.
		if (CarIsReady)
		{
			if (!(GetComponent<Rigidbody>().velocity.y <= 5f))
			{
				float newVelocityY = 5f;
				Vector3 velocity = GetComponent<Rigidbody>().velocity;
				float setVelocityY;
				velocity.y = (setVelocityY = newVelocityY);
				Vector3 setVelocity;
				GetComponent<Rigidbody>().velocity = (setVelocity = velocity);
			}
		}
		else
		{
			GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
		if (!skidding && !chatter && !smashed)
		{
		}
		else
		{
			GetComponent<AudioSource>().pitch = 1f;
			GetComponent<AudioSource>().volume = 1f;
		}
		// Eases x toward -7 by 20% of the remaining gap per step until x reaches -7. From x = 0 it
		// goes to -1.4, then -2.52, and so on.
		if (LeftOrRight == "Right" && !smashed)
		{
			if (!(myTransform.position.x <= -7f))
			{
				float newX = Mathf.Lerp(myTransform.position.x, rightposition, changelanespeed);
				Vector3 pos = myTransform.position;
				float setX;
				pos.x = (setX = newX);
				Vector3 setPos;
				myTransform.position = (setPos = pos);
			}
			else
			{
				brake = 0;
				motor = 1f;
			}
		}
		else if (LeftOrRight == "Left" && !smashed)
		{
			if (!(myTransform.position.x >= 7f))
			{
				float newX = Mathf.Lerp(myTransform.position.x, leftposition, changelanespeed);
				Vector3 pos = myTransform.position;
				float setX;
				pos.x = (setX = newX);
				Vector3 setPos;
				myTransform.position = (setPos = pos);
			}
			else
			{
				brake = 0;
				motor = 1f;
			}
		}
		else if (LeftOrRight == "Middle" && !smashed)
		{
			// A ±0.1 dead band around the centre stops the easing once close enough.
			if (myTransform.position.x < -0.1f || !(myTransform.position.x <= 0.1f))
			{
				float newX = Mathf.Lerp(myTransform.position.x, 0, changelanespeed);
				Vector3 pos = myTransform.position;
				float setX;
				pos.x = (setX = newX);
				Vector3 setPos;
				myTransform.position = (setPos = pos);
				return;
			}
			else
			{
				brake = 0;
				motor = 1f;
			}
		}
	}

	/// <summary>
	/// Returns the current world position, for example to anything that asks this vehicle for its
	/// target point.
	/// </summary>
	public virtual Vector3 Target()
	{
		return myTransform.position;
	}

	/// <summary>
	/// Emits ground dust, plays the skid sound 0.3 s later and clears skidding after a further 0.2
	/// s.
	/// </summary>
	public virtual System.Collections.IEnumerator ChangePosition()
	{
		groundDustEffect.GetComponent<ParticleEmitter>().Emit();
		yield return new WaitForSeconds(0.3f);
		GetComponent<AudioSource>().pitch = 1f;
		GetComponent<AudioSource>().volume = 1f;
		GetComponent<AudioSource>().PlayOneShot(carskid);
		yield return new WaitForSeconds(0.2f);
		skidding = false;
	}

	/// <summary>
	/// Spins and steers each wheel graphic and sets onGround and flying from collider contact. It
	/// adds up per-wheel slip, drops each graphic onto the ground contact point and emits dust when
	/// skidding hard.
	/// </summary>
	public virtual void UpdateWheels()
	{
		// Slip from the handbrake rises with speed and is capped at 1.
		float handbrakeSlip = handbrake * GetComponent<Rigidbody>().velocity.magnitude * 0.1f;
		if (!(handbrakeSlip <= 1))
		{
			handbrakeSlip = 1;
		}
		float totalSlip = 0;
		onGround = false;
		WheelHit groundHit;
		WheelCollider wheelCollider;
		int i = 0;
		WheelData08[] wheelList = wheels;
		int count;
		for (count = wheelList.Length; i < count; i++)
		{
			// wheelRPM / 60 is revolutions per second; times 360 and the step length gives degrees
			// per step. At 600 RPM and a 0.02 s step that is 72 degrees, with the sign flipped by
			// -rev. Repeat then wraps it into 0..360.
			wheelList[i].rotation = wheelList[i].rotation + (wheelRPM / 60f * -rev) * 360f * Time.fixedDeltaTime;
			wheelList[i].rotation = Mathf.Repeat(wheelList[i].rotation, 360f);
			wheelList[i].graphic.localRotation = Quaternion.Euler(wheelList[i].rotation, wheelList[i].maxSteerAngle * steer, 0) * wheelList[i].originalRotation;
			if (wheelList[i].coll.isGrounded)
			{
				onGround = true;
				flying = false;
				flue = true;
			}
			else if (this.enabled)
			{
				flying = true;
			}
			// Every wheel gets cornerSlip; powered wheels add driveSlip and handbraked wheels add
			// handbrakeSlip.
			slip = cornerSlip + ( (!wheelList[i].powered) ? 0 : driveSlip) + ( (!wheelList[i].handbraked) ? 0 : handbrakeSlip);
			totalSlip += slip;
			groundHit = new WheelHit();
			wheelCollider = null;
			wheelCollider = wheelList[i].coll;
			if (wheelCollider.GetGroundHit(out groundHit))
			{
				// Shifts the graphic along local y by its distance to the contact point along the
				// body's up axis, minus the collider radius. The rendered wheel then sits one
				// radius above the ground hit.
				float newY = wheelList[i].graphic.localPosition.y - (Vector3.Dot(wheelList[i].graphic.position - groundHit.point, myTransform.up) - wheelList[i].coll.radius);
				Vector3 localPos = wheelList[i].graphic.localPosition;
				float setY;
				localPos.y = (setY = newY);
				Vector3 setPos;
				wheelList[i].graphic.localPosition = (setPos = localPos);
				if (skidding && !(slip <= 0.5f))
				{
					groundDustEffect.position = groundHit.point;
					groundDustEffect.GetComponent<ParticleEmitter>().worldVelocity = GetComponent<Rigidbody>().velocity * 0.5f;
					// Emission grows with slip past 0.5. A slip of 1.0 gives (1.0 - 0.5) * 3 = 1.5
					// for both bounds.
					groundDustEffect.GetComponent<ParticleEmitter>().minEmission = (slip - 0.5f) * 3;
					groundDustEffect.GetComponent<ParticleEmitter>().maxEmission = (slip - 0.5f) * 3;
					groundDustEffect.GetComponent<ParticleEmitter>().Emit();
				}
			}
			else
			{
				groundDustEffect.GetComponent<ParticleEmitter>().emit = false;
			}
		}
		totalSlip /= wheels.Length;
	}

	/// <summary>
	/// Shifts gears only in forward gears, since gear 0 is reverse. It goes up above shiftUpRPM
	/// unless already in the last ratio, and down below shiftDownRPM, never below gear 1.
	/// </summary>
	public virtual void AutomaticTransmission()
	{
		if (gear > 0)
		{
			if (!(engineRPM <= shiftUpRPM) && gear < gearRatios.Length - 1)
			{
				gear++;
			}
			if (!(engineRPM >= shiftDownRPM) && gear > 1)
			{
				gear--;
			}
		}
	}

	/// <summary>
	/// Returns drive torque and updates engineRPM as a side effect. Braking or the handbrake above
	/// 0.1 cuts the throttle first.
	/// </summary>
	public virtual float CalcEngine()
	{
		if (!(brake + handbrake <= 0.1f))
		{
			motor = 0;
		}
		float torque;
		if (!onGround)
		{
			// In the air the engine revs freely. At full throttle with a 0.02 s step it rises by
			// (1 - 0.3) * 25000 * 0.02 = 350 RPM, clamped to minRPM..maxRPM, and gives no torque.
			engineRPM += (motor - 0.3f) * 25000f * Time.deltaTime;
			engineRPM = Mathf.Clamp(engineRPM, minRPM, maxRPM);
			torque = 0;
		}
		else
		{
			AutomaticTransmission();
			// On the ground the RPM follows the wheels. wheelRPM 300 in gear 1 gives 300 * 2.66 *
			// 3.4 = 2713.2. In gear 0 the negative ratio makes it negative, and the next check
			// raises it to minRPM.
			engineRPM = wheelRPM * gearRatios[gear] * finalDriveRatio;
			if (!(engineRPM >= minRPM))
			{
				engineRPM = minRPM;
			}
			if (!(engineRPM >= maxRPM))
			{
				// rpmFactor maps minRPM..maxRPM-ish onto about -1..1. The curve peaks at 1.0 at
				// half of maxRPM and falls to 0.5 at the ends. At 2713.2 RPM the factor is -0.0956
				// and the curve about 0.995.
				float rpmFactor = 2 * (engineRPM / maxRPM) - 1;
				float torqueCurve = 0.5f * (-rpmFactor * rpmFactor + 2);
				// For gear 1 this is 2.66 * 3.4 / 0.6 ≈ 15.07. Full throttle at 2713.2 RPM then
				// gives about 400 * 0.995 * 15.07 ≈ 6000.
				float gearFactor = gearRatios[gear] * finalDriveRatio / wheelRadius;
				torque = motor * maxTorque * torqueCurve * gearFactor;
			}
			else
			{
				torque = 0;
			}
		}
		return torque;
	}

	/// <summary>
	/// Simple car model. It derives wheel RPM and travel direction, handles reverse by swapping
	/// motor and brake, applies engine, brake and cornering forces at one point, then turns the
	/// body by a smoothed steering rate.
	/// </summary>
	public virtual void HandlePhysics()
	{
		Rigidbody body = GetComponent<Rigidbody>();
		Vector3 velocity = body.velocity;
		// Wheel RPM is taken as speed times 30, which means 60 s/min over a wheel circumference of
		// 2 units.
		wheelRPM = velocity.magnitude * 60f * 0.5f;
		GetComponent<Rigidbody>().angularVelocity = new Vector3(GetComponent<Rigidbody>().angularVelocity.x, 0, GetComponent<Rigidbody>().angularVelocity.z);
		// The vehicle's front is its local negative z. rev is +1 when moving that way and -1 when
		// moving backward.
		Vector3 direction = -myTransform.TransformDirection(Vector3.forward);
		Vector3 flatDirection = Vector3.Normalize(new Vector3(direction.x, 0, direction.z));
		Vector3 flatVelocity = new Vector3(velocity.x, 0, velocity.z);
		rev = Mathf.Sign(Vector3.Dot(flatVelocity, flatDirection));
		// Braking while slow or already rolling backward selects reverse (gear 0).
		if (rev < 0 || !(flatVelocity.sqrMagnitude >= 0.5f))
		{
			if (!(brake <= 0.1f))
			{
				gear = 0;
			}
		}
		// In reverse the brake input drives and the motor input brakes. Pressing the (swapped)
		// brake, meaning the original motor, while slow or moving forward returns to gear 1.
		if (gear == 0)
		{
			float swap = brake;
			brake = motor;
			motor = swap;
			if (rev > 0 || !(flatVelocity.sqrMagnitude >= 0.5f))
			{
				if (!(brake <= 0.1f))
				{
					gear = 1;
				}
			}
		}
		Vector3 engineForce = flatDirection * CalcEngine();
		float brakeAmount = brake + handbrake * 0.5f;
		if (!(brakeAmount <= 1f))
		{
			brakeAmount = 1f;
		}
		// Brake force opposes flat velocity with an acceleration of up to maxBrakeAccel. The brake
		// input plus half the handbrake is capped at 1.
		Vector3 brakeForce = -flatVelocity.normalized * brakeAmount * body.mass * maxBrakeAccel;
		// Builds the velocity the car would have if it moved exactly where it points, with the
		// nose turned by steer * 30 degrees. The corner force then pushes the actual flat velocity
		// toward it.
		flatDirection *= flatVelocity.magnitude;
		flatDirection = Quaternion.AngleAxis(steer * 30f, Vector3.up) * flatDirection;
		flatDirection *= rev;
		float cornerDelta = (flatVelocity - flatDirection).magnitude;
		float cornerAccel = maxCornerAccel;
		if (!(cornerAccel <= cornerDelta))
		{
			cornerAccel = cornerDelta;
		}
		Vector3 cornerForce = -(flatVelocity - flatDirection).normalized * cornerAccel * body.mass;
		// cornerSlip is the cubed fraction of corner grip in use. A delta of 5 against a cap of 10
		// gives 0.5³ = 0.125.
		cornerSlip = Mathf.Pow(cornerAccel / maxCornerAccel, 3);
		body.AddForceAtPosition(brakeForce + engineForce + cornerForce, myTransform.position + myTransform.up * wheelY);
		float handbrakeFactor = 1 + handbrake * 4;
		if (!(rev >= 0))
		{
			handbrakeFactor = 1;
		}
		// Steering responds faster at low speed. At speed 7 this is 15 / 15 + 1 = 2, multiplied by
		// up to 5 with the handbrake on when moving forward.
		float steerSpeed = (15 / (2 * velocity.magnitude + 1) + 1) * handbrakeFactor;
		float tendency = 1 - handlingTendency * cornerSlip;
		// When the steer input opposes the current turn, the slip-based reduction is dropped, so
		// counter-steering keeps full rate.
		if (!(rev * steer * steerVelo >= 0))
		{
			tendency = 1;
		}
		float maxSteerVelo = 2 * Time.fixedDeltaTime * handbrakeFactor * tendency;
		float speed = velocity.magnitude;
		float speedFactor = speed >= 1f ? Mathf.Pow(velocity.magnitude, 0.3f) : speed;
		float targetSteerVelo = rev * steer * speedFactor * 0.5f * Time.fixedDeltaTime * handbrakeFactor;
		if (!(velocity.magnitude >= 0.1f))
		{
			targetSteerVelo = 0;
		}
		// steerVelo moves toward the target by a fixed step and never passes it. It is then
		// clamped to ±maxSteerVelo and applied as a yaw in degrees (57.2958 per radian).
		if (!(targetSteerVelo <= steerVelo))
		{
			steerVelo += 0.02f * Time.fixedDeltaTime * steerSpeed;
			if (!(targetSteerVelo >= steerVelo))
			{
				steerVelo = targetSteerVelo;
			}
		}
		else
		{
			steerVelo -= 0.02f * Time.fixedDeltaTime * steerSpeed;
			if (!(targetSteerVelo <= steerVelo))
			{
				steerVelo = targetSteerVelo;
			}
		}
		steerVelo = Mathf.Clamp(steerVelo, -maxSteerVelo, maxSteerVelo);
		myTransform.Rotate(Vector3.up * steerVelo * 57.295788f);
	}

	/// <summary>
	/// Marks the vehicle ready one second after Start and restarts the run clock at that moment.
	/// The ready check keeps the restart from repeating.
	/// </summary>
	public virtual System.Collections.IEnumerator WaitForASecond()
	{
		yield return new WaitForSeconds((float)1);
		if (!CarIsReady)
		{
			CarIsReady = true;
			curseconds = Time.time;
		}
	}

	public virtual void endrace()
	{
	}

	/// <summary>
	/// Runs as a coroutine. A DeathCollider ends the run at once. A Cars hit ends it only when not
	/// invisible and more than 5 s after the clock restart. Collisions don't fire while the
	/// collider is a trigger during invisibility.
	/// </summary>
	public virtual System.Collections.IEnumerator OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject != null)
		{
			if (collision.gameObject.tag == "DeathCollider")
			{
				StartCoroutine_Auto(Detonate());
			}
			if (collision.gameObject.tag == "Cars" && !CurrentlyInvisible && !(Time.time - curseconds <= 5f))
			{
				if ((bool)collision.gameObject.GetComponent<Rigidbody>())
				{
					// Releases the other car to physics with gravity and waits a frame. It then
					// pushes it away from this vehicle and sets its velocity to z = -3.
					collision.gameObject.GetComponent<Rigidbody>().isKinematic = false;
					collision.gameObject.GetComponent<Rigidbody>().useGravity = true;
					yield return new WaitForEndOfFrame();
					Vector3 direction = collision.gameObject.transform.position - transform.position;
					collision.gameObject.GetComponent<Rigidbody>().AddForceAtPosition(direction.normalized, transform.position);
					collision.gameObject.GetComponent<Rigidbody>().velocity = new Vector3((float)0, (float)0, (float)(-3));
				}
				StartCoroutine_Auto(Detonate());
				Sparkles01.Emit();
				Sparkles02.Emit();
				yield return new WaitForSeconds(0.1f);
				collisionsmoke.Emit();
				collisionglass.Emit();
			}
		}
	}

	/// <summary>
	/// Adds to both the banked total shared through the static Cash and this run's earnings, which
	/// Detonate shows. It does not write PlayerPrefs.
	/// </summary>
	public virtual void AddCash(int val)
	{
		Cash += val;
		CashEarned += val;
	}

	/// <summary>
	/// Counts into the static carsleft, which Start resets to 0.
	/// </summary>
	public virtual void CarDamaged()
	{
		carsleft++;
	}

	/// <summary>
	/// Handles pickups by tag. Each branch is a coroutine and keeps running for its effect's
	/// duration. A second pickup of the same kind starts another copy, and whichever copy ends
	/// first turns the effect off.
	/// </summary>
	public virtual System.Collections.IEnumerator OnTriggerEnter(Collider other)
	{
		if (other.gameObject != null)
		{
			if (other.gameObject.tag == "Coin")
			{
				GetComponent<AudioSource>().volume = 1f;
				GetComponent<AudioSource>().pitch = 1f;
				GetComponent<AudioSource>().PlayOneShot(CoinSound);
				// Cash is only saved to PlayerPrefs later, in Detonate or WinGame.
				Cash += CoinsValue;
				CashEarned += CoinsValue;
				Destroy(other.gameObject);
				newpos = myTransform.position;
				newpos.z = newpos.z - 40f;
				CoinAnim.wrapMode = WrapMode.Once;
				CoinAnim.Play("CoinAnimScale");
				CoinsGUI.text = (("" + Cash));
				// After the one-shot scale animation, the coin icon goes back to its looping
				// animation 5 s later.
				yield return new WaitForSeconds((float)5);
				CoinAnim.wrapMode = WrapMode.Loop;
				CoinAnim.Play("CoinAnim");
			}
			else if (other.gameObject.tag == "PickUpMagnitize")
			{
				GetComponent<AudioSource>().volume = 1f;
				GetComponent<AudioSource>().pitch = 1f;
				GetComponent<AudioSource>().PlayOneShot(PickUpSound);
				Destroy(other.gameObject);
				newpos = myTransform.position;
				newpos.z = newpos.z - 40f;
				// MagnitizeMe switches MakeCoins to the CoinMagnite prefab. The effect lasts
				// YieldDuration seconds in all: YieldDuration - 6 steady, then twelve 0.5 s waits
				// of blinking. The default of 10 gives 4 s steady plus 6 s blinking.
				MagnitizeMe = true;
				YieldGUI.SetActive(true);
				yield return new WaitForSeconds((float)(YieldDuration - 6));
				YieldGUI.SetActive(false);
				yield return new WaitForSeconds(0.5f);
				YieldGUI.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				YieldGUI.SetActive(false);
				yield return new WaitForSeconds(0.5f);
				YieldGUI.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				YieldGUI.SetActive(false);
				yield return new WaitForSeconds(0.5f);
				YieldGUI.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				YieldGUI.SetActive(false);
				yield return new WaitForSeconds(0.5f);
				YieldGUI.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				YieldGUI.SetActive(false);
				yield return new WaitForSeconds(0.5f);
				YieldGUI.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				YieldGUI.SetActive(false);
				yield return new WaitForSeconds(0.5f);
				YieldGUI.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				MagnitizeMe = false;
				YieldGUI.SetActive(false);
			}
			else if (other.gameObject.tag == "PickUpInvisible")
			{
				GetComponent<AudioSource>().volume = 1f;
				GetComponent<AudioSource>().pitch = 1f;
				GetComponent<AudioSource>().PlayOneShot(PickUpSound);
				Destroy(other.gameObject);
				newpos = myTransform.position;
				newpos.z = newpos.z - 40f;
				// Invisibility shows the turbo renderers, lowers rigidbody z velocity by 5 and
				// swaps in shader2 with texture slot 15. It turns the collider into a trigger so
				// car collisions stop firing. It lasts InvisibleDuration seconds, with the last 6
				// blinking like the magnet.
				turbo1.enabled = true;
				turbo2.enabled = true;
				float slowerZ = GetComponent<Rigidbody>().velocity.z - 5;
				Vector3 slowerVelocity = GetComponent<Rigidbody>().velocity;
				float setSlowerZ;
				slowerVelocity.z = (setSlowerZ = slowerZ);
				Vector3 setSlowerVelocity;
				GetComponent<Rigidbody>().velocity = (setSlowerVelocity = slowerVelocity);
				CurrentlyInvisible = true;
				Shader curshader = carbody.GetComponent<Renderer>().material.shader;
				curshader = shader2;
				carbody.GetComponent<Renderer>().material.shader = curshader;
				yield return new WaitForEndOfFrame();
				// Needs MyMaterial to hold at least 16 textures; the texture is set a frame after
				// the shader swap.
				carbody.material.mainTexture = MyMaterial[15];
				InvisibleGUI.SetActive(true);
				GetComponent<Collider>().isTrigger = true;
				yield return new WaitForSeconds((float)(InvisibleDuration - 6));
				InvisibleGUI.SetActive(false);
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.SetActive(false);
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.SetActive(false);
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.SetActive(false);
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.SetActive(false);
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.SetActive(false);
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				// Undoes each change in reverse. Velocity z goes back up by 5, the collider stops
				// being a trigger, and shader1 and the car's own texture return.
				turbo1.enabled = false;
				turbo2.enabled = false;
				float fasterZ = GetComponent<Rigidbody>().velocity.z + 5;
				Vector3 fasterVelocity = GetComponent<Rigidbody>().velocity;
				float setFasterZ;
				fasterVelocity.z = (setFasterZ = fasterZ);
				Vector3 setFasterVelocity;
				GetComponent<Rigidbody>().velocity = (setFasterVelocity = fasterVelocity);
				InvisibleGUI.SetActive(false);
				GetComponent<Collider>().isTrigger = false;
				CurrentlyInvisible = false;
				carbody.GetComponent<Renderer>().material.shader = shader1;
				yield return new WaitForEndOfFrame();
				carbody.material.mainTexture = MyMaterial[CarColor];
			}
			else if (other.gameObject.tag == "Glass")
			{
				other.gameObject.SendMessage("BreakGlass", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Ends the run once, guarded by smashed. It stops the rotor, sends GameEnded to the road and
	/// police objects, and plays the explosion and then the burning loop. It attaches a fire
	/// effect, reveals the result panel line by line at 0.5 s intervals, banks a bonus, saves cash
	/// and disables this component.
	/// </summary>
	public virtual System.Collections.IEnumerator Detonate()
	{
		if (!smashed)
		{
			// Set before any yield, so a second trigger during the sequence, such as falling and
			// then a collision, returns at once.
			smashed = true;
			GetComponent<Rigidbody>().useGravity = true;
			HeliFan.Stop("HeliProp");
			RoadController.SendMessage("GameEnded");
			Police.SendMessage("GameEnded");
			turbo1.enabled = false;
			turbo2.enabled = false;
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().PlayOneShot(carexplode);
			camera1.GetComponent<AudioSource>().Stop();
			handbrake = 1f;
			motor = 0;
			GetComponent<AudioSource>().volume = 1f;
			GetComponent<AudioSource>().pitch = 1f;
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().clip = carburning;
			if (!GetComponent<AudioSource>().isPlaying)
			{
				GetComponent<AudioSource>().Play();
			}
			Vector3 firepos = myTransform.position;
			firepos.y = firepos.y + 0.847f;
			GameObject clone = (GameObject)Instantiate(carfire, firepos, myTransform.rotation);
			// The fire clone is parented to the vehicle so it follows the wreck.
			clone.transform.parent = myTransform;
			GetComponent<AudioSource>().PlayOneShot(FinishFireWorksSND);
			handbrake = 1f;
			yield return new WaitForSeconds(1f);
			GetComponent<AudioSource>().PlayOneShot(scorecount);
			finishlinestats.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().PlayOneShot(scorecount);
			totaldistance.text = (("" + trip) + " km");
			totaldistance.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().PlayOneShot(scorecount);
			totaltime.text = (("" + minutes) + ":" + secondsconverted);
			totaltime.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().PlayOneShot(scorecount);
			cashearned.text = ("$" + CashEarned);
			cashearned.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().PlayOneShot(scorecount);
			GetComponent<Rigidbody>().velocity = new Vector3((float)0, (float)0, (float)0);
			// Bonus is trip times whole minutes, rounded. 12.3 km after 2 minutes gives 24.6,
			// shown as $25. Any run under a minute earns 0.
			bonus.text = ("$" + Mathf.RoundToInt(trip * minutes));
			bonus.gameObject.SetActive(true);
			Cash += Mathf.RoundToInt(trip * minutes);
			PlayerPrefs.SetInt("Cash", Cash);
			camera1.gameObject.SendMessage("rotate", SendMessageOptions.DontRequireReceiver);
			Time.timeScale = 1f;
			// Disabling stops Update and FixedUpdate from running for this component.
			this.enabled = false;
		}
	}

	/// <summary>
	/// Saves the current banked cash; called at the end of ShowUnlockMessage.
	/// </summary>
	public virtual void WinGame()
	{
		endrace();
		PlayerPrefs.SetInt("Cash", Cash);
	}

	/// <summary>
	/// Waits half a second, restores normal time scale and loads the Menu scene.
	/// </summary>
	public virtual System.Collections.IEnumerator loadmenu()
	{
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 1f;
		Application.LoadLevel("Menu");
	}

	/// <summary>
	/// Same as loadmenu but reloads the scene that is currently loaded.
	/// </summary>
	public virtual System.Collections.IEnumerator loadrestart()
	{
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 1f;
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// Schedules the three spawners, each first firing after one interval and repeating at it. The
	/// intervals are read when this runs, so they reflect Start's PlayerPrefs values only if Start
	/// has already run.
	/// </summary>
	public virtual void Main()
	{
		InvokeRepeating("MakeCoins", CoinsHowOften, CoinsHowOften);
		InvokeRepeating("MakeInvisible", PickUpInvisibleHowOften, PickUpInvisibleHowOften);
		InvokeRepeating("MagnitizedCoins", PickUpMagnitizeHowOften, PickUpMagnitizeHowOften);
	}

	public float maxCornerAccel = 10f;
	public float maxBrakeAccel = 10f;
	public float cogY;
	public int minRPM = 700;
	public int maxRPM = 6000;
	public int maxTorque = 400;
	public int shiftDownRPM = 2500;
	public int shiftUpRPM = 5500;
	/// <summary>
	/// Index 0 is the reverse ratio used by gear 0; indices 1-4 are forward gears, and
	/// AutomaticTransmission stops at the last one.
	/// </summary>
	public float[] gearRatios = new float[]{-2.66f, 2.66f, 1.78f, 1.3f, 1f};
	public float finalDriveRatio = 3.4f;
	public float handlingTendency = 0.7f;
	public float suspensionDistance = 0.3f;
	public int springs = 1000;
	public int dampers = 200;
	public float wheelRadius = 0.6f;
	public Transform groundDustEffect;
	private float engineRPM;
	private float steerVelo;
	private float brake;
	private float handbrake;
	private float steer;
	private float motor;
	private float skidTime;
	private bool onGround;
	private float cornerSlip;
	private float driveSlip;
	private float wheelRPM;
	/// <summary>
	/// Starts in first gear; HandlePhysics switches to 0 for reverse.
	/// </summary>
	private int gear = 1;
	private WheelData08[] wheels;
	private float wheelY;
	private float rev;
	private float slip;
	private int myspeed;
	public GUIText myspeedgui;
	private bool bought;
	private bool skidding;
	private int seconds;
	private int secondsconverted;
	private int minutes;
	private int hours;
	public GUIText curtime;
	private int cars;
	[NonSerialized]
	public static int carsleft;
	public GUIText mySpeedGUI;
	private float distanceTravelled;
	private Vector3 lastPosition;
	private float steercamera;
	private float resetTimer;
	private float resetTime = 5f;
	public AudioClip carexplode;
	public AudioClip carburning;
	public GameObject carfire;
	public GameObject camera1;
	public Renderer carbody;
	public GameObject carsparks;
	public AudioClip carscratch;
	public ParticleEmitter accelerationfire;
	public AudioClip accelerationexplode;
	[NonSerialized]
	public static int Cash;
	public ParticleEmitter Sparkles01;
	public ParticleEmitter Sparkles02;
	private bool flying;
	private int mycars;
	public Texture[] MyMaterial;
	public AudioClip click;
	public GameObject finishlinestats;
	public GUIText totaldistance;
	public GUIText cashearned;
	public GUIText totaltime;
	public GUIText bonus;
	private int CashEarned;
	public AudioClip FinishFireWorksSND;
	public AudioClip scorecount;
	private float curseconds;
	private bool flue;
	public AudioClip CoinSound;
	private float distanceToGround;
	private float myvalue;
	private int myvalueconverted;
	private GameObject[] CurCar;
	private int whichcar;
	private int nextcar;
	private bool chasing;
	private string sirencolor = "Blue";
	private Vector3 v;
	/// <summary>
	/// Lane state: "Left" (x = 7), "Middle" (x = 0) or "Right" (x = -7). The Go methods change it
	/// and FixedUpdate moves toward it.
	/// </summary>
	private string LeftOrRight;
	private int randx;
	/// <summary>
	/// Set once by Detonate. It blocks lane and height commands, stops spawners on their next call
	/// and switches FixedUpdate to snapping.
	/// </summary>
	private bool smashed;
	public Renderer turbo1;
	public Renderer turbo2;
	private bool addpush = true;
	private float leftposition;
	private float rightposition;
	private float trip;
	public GameObject FireWorks;
	public GameObject Coins;
	public float CoinsHowOften = 15f;
	public GameObject PickUpMagnitize;
	public float PickUpMagnitizeHowOften = 40f;
	public GameObject PickUpInvisible;
	public float PickUpInvisibleHowOften = 70f;
	private int CoinsSideCount;
	private Vector3 CoinsPos;
	private Vector3 newpos;
	public AudioClip[] policechatter;
	private int whichchatter;
	private bool chatter;
	private Transform myTransform;
	public AudioClip PickUpSound;
	private bool MagnitizeMe;
	/// <summary>
	/// Total seconds of the magnet effect. Values below 6 make the steady phase wait a negative
	/// time before the fixed 6 s blink.
	/// </summary>
	public int YieldDuration;
	private RaycastHit hit;
	private Vector3 myypos;
	public GameObject YieldGUI;
	public GameObject InvisibleGUI;
	public int InvisibleDuration;
	public Shader shader1;
	public Shader shader2;
	private bool MadeFinishLine;
	public int CoinsValue;
	private int tripdistance;
	private bool ShowUnlockLevelMessage;
	public ParticleEmitter collisionsmoke;
	public ParticleEmitter collisionglass;
	private bool ShowStarsOnly;
	private bool finishlineshowed;
	/// <summary>
	/// Fraction of the remaining gap closed per physics step for both lane and height easing.
	/// </summary>
	private float changelanespeed = 0.2f;
	public GameObject[] AllCars;
	public GameObject CurCar2;
	private GameObject clone;
	/// <summary>
	/// False for the first second; until then FixedUpdate zeroes the body's velocity every step.
	/// </summary>
	private bool CarIsReady;
	private int CarColor;
	private string WhichCar;
	private GameObject wheel00;
	private int CurrentCar;
	private Vector3 curpos;
	private Material[] myMaterials;
	private bool goup;
	private float gouptimer;
	private bool godown;
	private float godowntimer;
	public CapsuleCollider mycollider;
	public GameObject unlocknextmission;
	private bool ShowedUnlockMessage;
	public Animation CoinAnim;
	public GUIText CoinsGUI;
	public GameObject CoinMagnite;
	private int randpos;
	private bool CurrentlyInvisible;
	public GameObject RoadController;
	public string[] buttons;
	public GameObject Police;
	/// <summary>
	/// Forward speed, in units per second, that the Update ramp climbs to.
	/// </summary>
	public float FlyingSpeed = 20f;
	private float actualFlyingSpeed;
	public Animation HeliFan;
}
