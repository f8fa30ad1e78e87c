/*
 * Runs one player character in a Unity runner scene: Start reads stored upgrade levels and
 * per-scene tuning from PlayerPrefs, then Update pins the character to x = 0, moves it along
 * negative z through a CharacterController with gravity, reads touches for jumps, jetpack lift,
 * menu and restart, and picks the run animation speed. Pickups, obstacles, the finish and the
 * chasing enemy arrive through the trigger and controller-hit callbacks, which start timed
 * coroutines that share the flags smashed, chasing, YieldForMe and UsingJetPac with Update.
 * NextCar and OnControllerColliderHit call each other in turn to start one chase after another. A
 * crash or fall runs Detonate, which takes effect only once, tallies and saves cash and disables
 * the component; reaching the finish runs WinGame, which rates the run and freezes time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;


[Serializable]
[RequireComponent(typeof(AudioSource))]
public class Man : MonoBehaviour
{
	public GUITexture handbreak;
	public AudioClip carskid;
	public AudioClip crashsmall;
	public AudioClip crashbig;
	float countup;
	float countdown;
	bool braking;
	float fireRate = 1F;
	float nextFire;
	/// <summary>
	/// fireRate1 with nextFire1 limits acceleration fire to one burst per 0.1 s while flying is
	/// set.
	/// </summary>
	float fireRate1 = 0.1F;
	float nextFire1;
	/// <summary>
	/// fireRate2 with nextFire2 swaps the siren lights every 0.5 s while chasing, so one blue-red
	/// cycle takes 1 s.
	/// </summary>
	float fireRate2 = 0.5F;
	float nextFire2;
	public float cogY;
	public Transform groundDustEffect;
	/// <summary>
	/// Gates the clock, the distance counter and all touch handling in Update; SetEnableUserInput
	/// is the only shown code that changes it.
	/// </summary>
	bool queryUserInput = true;
	bool bought;
	bool skidding;
	/// <summary>
	/// Whole seconds since Awake minus 60 per counted minute; Update uses it only to decide when to
	/// add a minute.
	/// </summary>
	int seconds;
	int secondsconverted;
	int minutes;
	int hours;
	public GUIText curtime;
	/// <summary>
	/// Number of "Cars"-tagged objects found once in Start; WinGame divides by it to rate the run.
	/// </summary>
	int cars;
	/// <summary>
	/// Static, so it outlives a scene reload; Start resets it to 0 and CarDamaged adds one per
	/// call.
	/// </summary>
	static public int carsleft;
	public GUIText carsleftgui;
	/// <summary>
	/// Sum of frame-to-frame movement, including vertical, measured from lastPosition.
	/// </summary>
	float distanceTravelled;
	Vector3 lastPosition;
	public GUITexture turboarea;
	float steercamera;
	float resetTimer;
	float resetTime = 5;
	public AudioClip carexplode;
	public AudioClip carburning;
	public GameObject carfire;
	public GameObject camera1;
	public GameObject carsparks;
	public AudioClip carscratch;
	public ParticleEmitter accelerationfire;
	public AudioClip accelerationexplode;
	/// <summary>
	/// Static running total loaded from and saved to the "MyCash" key; CashEarned holds only this
	/// run's share.
	/// </summary>
	static public int Cash;
	public GUIText CashGUI;
	public ParticleEmitter Sparkles01;
	public ParticleEmitter Sparkles02;
	public TextMesh Points3D;
	bool flying;
	int mycars;
	public Texture[] MyMaterial;
	public GUITexture menu;
	public AudioClip click;
	public GUITexture restart;
	public GUITexture finishlinestats;
	public GUIText carsdestroyed;
	public GUIText cashearned;
	public GUIText totaltime;
	public GUIText bonus;
	/// <summary>
	/// Cash gained this run only, shown on the results screen; the end bonus in Detonate goes to
	/// Cash but not here.
	/// </summary>
	int CashEarned;
	public AudioClip FinishFireWorksSND;
	public AudioClip scorecount;
	/// <summary>
	/// Time.time taken in Awake; the clock shown in curtime counts from here.
	/// </summary>
	float curseconds;
	bool flue;
	public AudioClip CoinSound;
	float distanceToGround;
	float myvalue;
	int myvalueconverted;
	public GameObject bluelight;
	public GameObject redlight;
	GameObject[] CurCar;
	bool chasing;
	/// <summary>
	/// Holds the colour to show at the next siren toggle, not the one showing now.
	/// </summary>
	string sirencolor = "Blue";
	Vector3 v;
	Vector3 CarPos;
	int randx;
	bool smashed;
	public GameObject sirensnd;
	public Renderer turbo1;
	public Renderer turbo2;
	/// <summary>
	/// Makes the ManRun speed-up happen once per chase; reset when the turbo renderers turn off.
	/// </summary>
	bool addpush = true;
	float leftposition;
	float rightposition;
	/// <summary>
	/// distanceTravelled divided by 100 and rounded to one decimal; shown with "km" and compared to
	/// tripdistance.
	/// </summary>
	float trip;
	public GameObject FireWorks;
	public GameObject Coins;
	public float CoinsHowOften = 15F;
	public GameObject PickUpYield;
	public float PickUpYieldHowOften = 40F;
	public GameObject PickUpInvisible;
	public float PickUpInvisibleHowOften = 70F;
	int CoinsSideCount;
	Vector3 CoinsPos;
	/// <summary>
	/// Picks the chatter wait in NextCar; values other than 1, 2 or 3 all take its last, shortest
	/// branch.
	/// </summary>
	int NextCarRate;
	/// <summary>
	/// Picks the obstacle gap in MakeNewObstacle; values above 11 all take its last branch.
	/// </summary>
	int MakeCarRate;
	Vector3 newpos;
	public AudioClip[] policechatter;
	int whichchatter;
	bool chatter;
	Transform myTransform;
	/// <summary>
	/// True while the tutorial runs; MakeCoins and NextCar then pause the game with a tutorial page
	/// each time they reach that step.
	/// </summary>
	bool FirstTime;
	public GUITexture firsttime;
	int firsttimecounter;
	public AudioClip PickUpSound;
	/// <summary>
	/// Speed-boost state from a "PickUpYield" pickup: jumpZSpeed is raised and touch jumps are
	/// blocked until Update ends it.
	/// </summary>
	bool YieldForMe;
	public int YieldDuration;
	/// <summary>
	/// Shared output of both raycasts in Update, so after both succeed it holds the second ray's
	/// hit.
	/// </summary>
	RaycastHit hit;
	Vector3 myypos;
	public GUITexture YieldGUI;
	public GUITexture InvisibleGUI;
	public int InvisibleDuration;
	bool MadeFinishLine;
	public int CoinsValue;
	/// <summary>
	/// Finish distance in the same units as trip; left at 0 in scenes outside Scene31 to Scene39.
	/// </summary>
	int tripdistance;
	bool ShowUnlockLevelMessage;
	public ParticleEmitter collisionsmoke;
	public ParticleEmitter collisionglass;
	bool ShowStarsOnly;
	/// <summary>
	/// Makes the finish fireworks spawn only once per run.
	/// </summary>
	bool finishlineshowed;
	public Animation helianimation;
	public GameObject ObstacleLeft;
	public GameObject ObstacleRight;
	int whichcrane;
	float ObstaclesHowOften = 3;
	GameObject CurCarChoosen;
	Vector3 carfuturepos;
	float enemyspeedrate;
	Vector3 finishlinepos;
	public Transform BikeMount;
	public GameObject BadGuy;
	Vector3 BadGuyPos;
	float BagGuyHowOften;
	/// <summary>
	/// Set at the end of Start; movement in Update and touch jumps both wait for it.
	/// </summary>
	bool StartNow;
	public AudioClip StartEngine;
	float changelanespeed;
	CharacterController controller;
	/// <summary>
	/// jumpZSpeed is the forward speed: Update drives z at -jumpZSpeed each frame, and the yield
	/// pickup swaps it between 20 and 40.
	/// </summary>
	public int jumpYSpeed;
	public int jumpZSpeed;
	public float gravity = 20F;
	/// <summary>
	/// Kept across frames so gravity builds up on y between jumps.
	/// </summary>
	Vector3 moveDirection = Vector3.zero;
	/// <summary>
	/// Counts jumps since the controller last touched ground; Update allows two, giving a double
	/// jump.
	/// </summary>
	int jumpcounter;
	public GameObject JetPac;
	bool UsingJetPac;
	float lergpvalue;
	bool backfromyield;
	bool backfrominvisible;
	public Transform pickupraycaster1;
	public Transform pickupraycaster2;
	public GameObject sirenpole;
	/// <summary>
	/// Spawns a row of five coins at x = 0, y = 1 ahead of the player along negative z, or stops
	/// all spawners once the player has crashed.
	/// </summary>
	public virtual void MakeCoins()
	{
		if(!smashed)
		{
			// Each wave while FirstTime holds freezes time and audio behind a tutorial page, which
			// the tap handler in Update dismisses.
			if(FirstTime == true)
			{
				firsttime.texture = MyMaterial[11];
				firsttime.enabled = true;
				Time.timeScale = 0;
				AudioListener.pause = true;
				this.GetComponent<AudioSource>().Stop();
			}
			CoinsPos.z = this.myTransform.position.z;
			CoinsPos.y = 1.0F;
			CoinsPos.x = 0;
			{
				// Spacing is 20 units from the player's z: at z = 100 the coins land at 80, 60,
				// 40, 20 and 0.
				for(int i = 0; i < 5; i++)
				{
					CoinsPos.z = CoinsPos.z - 20;
					UnityEngine.Object.Instantiate(Coins, CoinsPos, Coins.transform.rotation);
				}
			}
		}
		else
		{
			// CancelInvoke with no arguments cancels every Invoke on this behaviour, so the pickup
			// spawners stop too.
			CancelInvoke();
		}
		return;
	}
	/// <summary>
	/// Drops one jetpack pickup 70 units ahead at x = 0; skipped while the yield boost is active,
	/// and after a crash it cancels all spawners.
	/// </summary>
	public virtual void MakeInvisible()
	{
		if(!smashed  &&  !YieldForMe)
		{
			CoinsPos = this.myTransform.position;
			CoinsPos.y = 1.0F;
			CoinsPos.x = 0;
			CoinsPos.z = CoinsPos.z - 70;
			UnityEngine.Object.Instantiate(PickUpInvisible, CoinsPos, PickUpInvisible.transform.rotation);
		}
		else if(smashed)
		{
			// This cancels all three spawners after a crash, not only this one.
			CancelInvoke();
		}
		return;
	}
	/// <summary>
	/// Drops one speed-boost pickup 70 units ahead at x = 0; skipped while the jetpack is on, so
	/// both powers are never handed out together by these spawners.
	/// </summary>
	public virtual void MakeYield()
	{
		if(!smashed  &&  !UsingJetPac)
		{
			CoinsPos = this.myTransform.position;
			CoinsPos.y = 1.0F;
			CoinsPos.x = 0;
			CoinsPos.z = CoinsPos.z - 70;
			UnityEngine.Object.Instantiate(PickUpYield, CoinsPos, PickUpYield.transform.rotation);
		}
		else if(smashed)
		{
			// This cancels all three spawners after a crash, not only this one.
			CancelInvoke();
		}
		return;
	}
	/// <summary>
	/// Takes object rather than bool, and unboxes it through the Boo runtime, so the argument must
	/// convert to a bool.
	/// </summary>
	virtual public void SetEnableUserInput(object enableInput)
	{
		queryUserInput = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(enableInput);
		return;
	}
	/// <summary>
	/// Locks the screen to landscape left, resets the clock origin and hides the jetpack and siren
	/// pole.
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
		bought = false;
		// WinGame and the tutorial leave timeScale at 0, so a freshly loaded scene must set it
		// back to 1 to run.
		Time.timeScale = 1;
		myTransform = this.transform;
		seconds = 0;
		secondsconverted = 0;
		minutes = 0;
		hours = 0;
		curseconds = Time.time;
		JetPac.SetActiveRecursively(false);
		sirenpole.SetActiveRecursively(false);
		return;
	}
	public virtual void Start()
	{
		bool trueVal = true;
		controller = (CharacterController)this.GetComponent(typeof(CharacterController));
		changelanespeed = 0.1F;
		// Each upgrade setting uses the highest-numbered key present, from 05 down to 01, else a
		// default: with CashHow03 and CashHow01 stored, CashHow03 wins. The same cascade repeats
		// for cash value, jetpack and boost intervals and durations.
		if(PlayerPrefs.HasKey("CashHow05") == trueVal)
		{
			CoinsHowOften = PlayerPrefs.GetInt("CashHow05");
		}
		else
		{
			if(PlayerPrefs.HasKey("CashHow04") == trueVal)
			{
				CoinsHowOften = PlayerPrefs.GetInt("CashHow04");
			}
			else
			{
				if(PlayerPrefs.HasKey("CashHow03") == trueVal)
				{
					CoinsHowOften = PlayerPrefs.GetInt("CashHow03");
				}
				else
				{
					if(PlayerPrefs.HasKey("CashHow02") == trueVal)
					{
						CoinsHowOften = PlayerPrefs.GetInt("CashHow02");
					}
					else
					{
						if(PlayerPrefs.HasKey("CashHow01") == trueVal)
						{
							CoinsHowOften = PlayerPrefs.GetInt("CashHow01");
						}
						else
						{
							CoinsHowOften = 60;
						}
					}
				}
			}
		}
		// Cash added per coin picked up; 5 when no upgrade key exists.
		if(PlayerPrefs.HasKey("CashVal05") == trueVal)
		{
			CoinsValue = PlayerPrefs.GetInt("CashVal05");
		}
		else
		{
			if(PlayerPrefs.HasKey("CashVal04") == trueVal)
			{
				CoinsValue = PlayerPrefs.GetInt("CashVal04");
			}
			else
			{
				if(PlayerPrefs.HasKey("CashVal03") == trueVal)
				{
					CoinsValue = PlayerPrefs.GetInt("CashVal03");
				}
				else
				{
					if(PlayerPrefs.HasKey("CashVal02") == trueVal)
					{
						CoinsValue = PlayerPrefs.GetInt("CashVal02");
					}
					else
					{
						if(PlayerPrefs.HasKey("CashVal01") == trueVal)
						{
							CoinsValue = PlayerPrefs.GetInt("CashVal01");
						}
						else
						{
							CoinsValue = 5;
						}
					}
				}
			}
		}
		if(PlayerPrefs.HasKey("InvisibleHow05") == trueVal)
		{
			PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow05");
		}
		else
		{
			if(PlayerPrefs.HasKey("InvisibleHow04") == trueVal)
			{
				PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow04");
			}
			else
			{
				if(PlayerPrefs.HasKey("InvisibleHow03") == trueVal)
				{
					PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow03");
				}
				else
				{
					if(PlayerPrefs.HasKey("InvisibleHow02") == trueVal)
					{
						PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow02");
					}
					else
					{
						if(PlayerPrefs.HasKey("InvisibleHow01") == trueVal)
						{
							PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow01");
						}
						else
						{
							PickUpInvisibleHowOften = 70;
						}
					}
				}
			}
		}
		// The jetpack lasts this many seconds: OnTriggerEnter waits duration minus 6, then blinks
		// the icon for 6 s.
		if(PlayerPrefs.HasKey("InvisibleDur05") == trueVal)
		{
			InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur05");
		}
		else
		{
			if(PlayerPrefs.HasKey("InvisibleDur04") == trueVal)
			{
				InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur04");
			}
			else
			{
				if(PlayerPrefs.HasKey("InvisibleDur03") == trueVal)
				{
					InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur03");
				}
				else
				{
					if(PlayerPrefs.HasKey("InvisibleDur02") == trueVal)
					{
						InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur02");
					}
					else
					{
						if(PlayerPrefs.HasKey("InvisibleDur01") == trueVal)
						{
							InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur01");
						}
						else
						{
							InvisibleDuration = 10;
						}
					}
				}
			}
		}
		if(PlayerPrefs.HasKey("YieldHow05") == trueVal)
		{
			PickUpYieldHowOften = PlayerPrefs.GetInt("YieldHow05");
		}
		else
		{
			if(PlayerPrefs.HasKey("YieldHow04") == trueVal)
			{
				PickUpYieldHowOften = PlayerPrefs.GetInt("YieldHow04");
			}
			else
			{
				if(PlayerPrefs.HasKey("YieldHow03") == trueVal)
				{
					PickUpYieldHowOften = PlayerPrefs.GetInt("YieldHow03");
				}
				else
				{
					if(PlayerPrefs.HasKey("YieldHow02") == trueVal)
					{
						PickUpYieldHowOften = PlayerPrefs.GetInt("YieldHow02");
					}
					else
					{
						if(PlayerPrefs.HasKey("YieldHow01") == trueVal)
						{
							PickUpYieldHowOften = PlayerPrefs.GetInt("YieldHow01");
						}
						else
						{
							PickUpYieldHowOften = 40;
						}
					}
				}
			}
		}
		// Same timing rule as InvisibleDuration, applied to the speed boost.
		if(PlayerPrefs.HasKey("YieldDur05") == trueVal)
		{
			YieldDuration = PlayerPrefs.GetInt("YieldDur05");
		}
		else
		{
			if(PlayerPrefs.HasKey("YieldDur04") == trueVal)
			{
				YieldDuration = PlayerPrefs.GetInt("YieldDur04");
			}
			else
			{
				if(PlayerPrefs.HasKey("YieldDur03") == trueVal)
				{
					YieldDuration = PlayerPrefs.GetInt("YieldDur03");
				}
				else
				{
					if(PlayerPrefs.HasKey("YieldDur02") == trueVal)
					{
						YieldDuration = PlayerPrefs.GetInt("YieldDur02");
					}
					else
					{
						if(PlayerPrefs.HasKey("YieldDur01") == trueVal)
						{
							YieldDuration = PlayerPrefs.GetInt("YieldDur01");
						}
						else
						{
							YieldDuration = 10;
						}
					}
				}
			}
		}
		// Per-scene tuning in three groups of three scenes. In every listed scene NextCarRate is
		// 4, 5 or 19, so NextCar always takes its 8–12 s branch, and MakeCarRate is 13 to 21, so
		// MakeNewObstacle always uses its 50–55 gap. A missing stars key selects the unlock
		// message, a present one selects stars only. Other scenes keep zero defaults.
		if(Application.loadedLevelName == "Scene31" ||  Application.loadedLevelName == "Scene32"  || Application.loadedLevelName == "Scene33")
		{
			enemyspeedrate = 2.0F;
			NextCarRate = 5;
			if(Application.loadedLevelName == "Scene31")
			{
				MakeCarRate = 13;
				tripdistance = 300;
				BagGuyHowOften = UnityEngine.Random.Range(20.0F,30.0F);
				if(PlayerPrefs.HasKey("VirginiaLevel1Stars") != trueVal)
				{
					ShowUnlockLevelMessage = true;
				}
				else
				{
					ShowStarsOnly = true;
				}
			}
			else
			{
				if(Application.loadedLevelName == "Scene32")
				{
					MakeCarRate = 14;
					tripdistance = 500;
					BagGuyHowOften = UnityEngine.Random.Range(18.0F,28.0F);
					if(PlayerPrefs.HasKey("VirginiaLevel2Stars") != trueVal)
					{
						ShowUnlockLevelMessage = true;
					}
					else
					{
						ShowStarsOnly = true;
					}
				}
				else
				{
					if(Application.loadedLevelName == "Scene33")
					{
						MakeCarRate = 15;
						tripdistance = 750;
						BagGuyHowOften = UnityEngine.Random.Range(16.0F,26.0F);
						if(PlayerPrefs.HasKey("VirginiaLevel3Stars") != trueVal)
						{
							ShowUnlockLevelMessage = false;
						}
						else
						{
							ShowStarsOnly = true;
						}
					}
				}
			}
		}
		else
		{
			if(Application.loadedLevelName == "Scene34" ||  Application.loadedLevelName == "Scene35"  || Application.loadedLevelName == "Scene36")
			{
				enemyspeedrate = 2.0F;
				NextCarRate = 4;
				if(Application.loadedLevelName == "Scene34")
				{
					MakeCarRate = 16;
					tripdistance = 850;
					BagGuyHowOften = UnityEngine.Random.Range(14.0F,24.0F);
					if(PlayerPrefs.HasKey("OregonLevel1Stars") != trueVal)
					{
						ShowUnlockLevelMessage = true;
					}
					else
					{
						ShowStarsOnly = true;
					}
				}
				else
				{
					if(Application.loadedLevelName == "Scene35")
					{
						MakeCarRate = 17;
						tripdistance = 1000;
						BagGuyHowOften = UnityEngine.Random.Range(12.0F,22.0F);
						if(PlayerPrefs.HasKey("OregonLevel2Stars") != trueVal)
						{
							ShowUnlockLevelMessage = true;
						}
						else
						{
							ShowStarsOnly = true;
						}
					}
					else
					{
						if(Application.loadedLevelName == "Scene36")
						{
							MakeCarRate = 18;
							tripdistance = 1100;
							BagGuyHowOften = UnityEngine.Random.Range(10.0F,22.0F);
							if(PlayerPrefs.HasKey("OregonLevel3Stars") != trueVal)
							{
								ShowUnlockLevelMessage = false;
							}
							else
							{
								ShowStarsOnly = true;
							}
						}
					}
				}
			}
			else
			{
				if(Application.loadedLevelName == "Scene37" ||  Application.loadedLevelName == "Scene38"  || Application.loadedLevelName == "Scene39")
				{
					enemyspeedrate = 2.0F;
					NextCarRate = 19;
					if(Application.loadedLevelName == "Scene37")
					{
						MakeCarRate = 16;
						tripdistance = 1250;
						BagGuyHowOften = UnityEngine.Random.Range(8.0F,20.0F);
						if(PlayerPrefs.HasKey("MontanaLevel1Stars") != trueVal)
						{
							ShowUnlockLevelMessage = true;
						}
						else
						{
							ShowStarsOnly = true;
						}
					}
					else
					{
						if(Application.loadedLevelName == "Scene38")
						{
							MakeCarRate = 20;
							tripdistance = 1400;
							BagGuyHowOften = UnityEngine.Random.Range(8.0F,18.0F);
							if(PlayerPrefs.HasKey("MontanaLevel2Stars") != trueVal)
							{
								ShowUnlockLevelMessage = true;
							}
							else
							{
								ShowStarsOnly = true;
							}
						}
						else
						{
							if(Application.loadedLevelName == "Scene39")
							{
								MakeCarRate = 21;
								tripdistance = 1500;
								BagGuyHowOften = UnityEngine.Random.Range(8.0F,16.0F);
								if(PlayerPrefs.HasKey("MontanaLevel3Stars") != trueVal)
								{
									ShowUnlockLevelMessage = false;
								}
								else
								{
									ShowStarsOnly = true;
								}
							}
						}
					}
				}
			}
		}
		// Results and power-up HUD pieces start hidden; Detonate and the pickups turn them on.
		YieldGUI.enabled = false;
		InvisibleGUI.enabled = false;
		finishlinestats.enabled = false;
		carsdestroyed.enabled = false;
		cashearned.enabled = false;
		totaltime.enabled = false;
		bonus.enabled = false;
		if(PlayerPrefs.HasKey("MyBike") == trueVal)
		{
			mycars = PlayerPrefs.GetInt("MyBike");
		}
		else
		{
			mycars = 0;
		}
		// When no cash was stored, 0 is written at once so the key exists for later reads.
		if(PlayerPrefs.HasKey("MyCash") == trueVal)
		{
			Cash = PlayerPrefs.GetInt("MyCash");
		}
		else
		{
			Cash = 0;
			PlayerPrefs.SetInt("MyCash", Cash);
		}
		// carsleft is static, so it must be cleared here or the previous run's count would carry
		// over into the rating and bonus.
		carsleft = 0;
		// Counted once; cars spawned later do not change WinGame's denominator.
		cars = GameObject.FindGameObjectsWithTag("Cars").Length;
		lastPosition = this.myTransform.position;
		groundDustEffect.GetComponent<ParticleEmitter>().emit = false;
		// First run ever: the key is written right away, so the tutorial pause happens only until
		// the key exists.
		if(PlayerPrefs.HasKey("FirstTime") != trueVal)
		{
			FirstTime = true;
			firsttime.enabled = true;
			Time.timeScale = 0;
			AudioListener.pause = true;
			PlayerPrefs.SetString("FirstTime", "True");
			this.GetComponent<AudioSource>().Stop();
		}
		else
		{
			FirstTime = false;
			firsttime.enabled = false;
		}
		helianimation.wrapMode = WrapMode.Loop;
		helianimation["ManRun"].speed = 1;
		helianimation.Play("ManRun");
		this.GetComponent<AudioSource>().Play();
		StartNow = true;
		// Starts the first chase cycle; later cycles start from OnControllerColliderHit.
		StartCoroutine(NextCar());
		return;
	}
	public virtual void Update()
	{
		// Normal forward speed, restored here when the boost ends; the pickup sets 40.
		float speedvalue = 20.0F;
		bool TRUE = true;
		float g = 0;
		// Pins the player to the centre line every frame; only y and z come from the controller.
		Vector3 v = this.myTransform.position;
		v.x = g;
		this.myTransform.position = v;
		// The boost ends only after its coroutine sets backfromyield and both raycasters find
		// ground within 10 units below. The tag test reads the shared hit, so it is the second
		// ray's collider that must be tagged "House"; if the first cast fails the second is not
		// made.
		if((backfromyield && Physics.Raycast(pickupraycaster1.position, -Vector3.up, out hit, 10.0F))  &&  Physics.Raycast(pickupraycaster2.position, -Vector3.up, out hit, 10.0F)  &&  hit.collider.gameObject.tag == "House")
		{
			YieldForMe = false;
			jumpZSpeed = Convert.ToInt32(speedvalue);
			turbo1.enabled = false;
			turbo2.enabled = false;
			YieldGUI.enabled = false;
			backfromyield = false;
		}
		// Same landing check for the jetpack; turning isTrigger off again brings back normal
		// collisions.
		if(backfrominvisible  &&  Physics.Raycast(pickupraycaster1.position, -Vector3.up, out hit, 10.0F)  &&  Physics.Raycast(pickupraycaster2.position, -Vector3.up, out hit, 10.0F)  &&  hit.collider.gameObject.tag == "House")
		{
			JetPac.SetActiveRecursively(false);
			UsingJetPac = false;
			InvisibleGUI.enabled = false;
			this.GetComponent<Collider>().isTrigger = false;
			backfrominvisible = false;
		}
		// Falling below y = -5 without the jetpack crashes the player; later frames start Detonate
		// again, but it does nothing once smashed is set.
		if(!(this.myTransform.position.y >= -5)  &&  !UsingJetPac)
		{
			StartCoroutine(Detonate());
		}
		// The turbo renderers mark a chase; addpush limits the ManRun speed change to once per
		// chase.
		if(chasing  &&  !turbo1.enabled  &&  !smashed)
		{
			turbo1.enabled = true;
			turbo2.enabled = true;
			if(addpush == true)
			{
				addpush = false;
				helianimation["ManRun"].speed = 2;
			}
		}
		else
		{
			// The boost keeps the turbo renderers on, so they are only cleared here when no boost
			// is active.
			if(!chasing  &&  turbo1.enabled == TRUE &&  !smashed  &&  !YieldForMe)
			{
				turbo1.enabled = false;
				turbo2.enabled = false;
				addpush = true;
				helianimation["ManRun"].speed = 1;
			}
		}
		// Toggles the two siren lights at the fireRate2 pace only during a chase.
		if(!(Time.time <= nextFire2)  &&  chasing  &&  !smashed)
		{
			nextFire2 = Time.time + fireRate2;
			if(sirencolor == "Blue")
			{
				bluelight.SetActiveRecursively(true);
				redlight.SetActiveRecursively(false);
				sirencolor = "Red";
			}
			else
			{
				bluelight.SetActiveRecursively(false);
				redlight.SetActiveRecursively(true);
				sirencolor = "Blue";
			}
		}
		else
		{
			// && binds tighter than ||, so this turns the lights off when not chasing with either
			// still active, or after any crash.
			if(!chasing  &&  bluelight.active  || !chasing  &&  redlight.active  || smashed)
			{
				bluelight.SetActiveRecursively(false);
				redlight.SetActiveRecursively(false);
			}
		}
		CashGUI.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("$",Cash);
		if(queryUserInput)
		{
			// minutes is subtracted back out, so seconds drops below 60 once a minute is added: at
			// 75 s with minutes 0, seconds is 75, minutes becomes 1, and next frame seconds is 15.
			seconds = Convert.ToInt32((int)(Time.time - curseconds + -60 * (int)minutes));
			// The displayed seconds come from the time since Awake modulo 60, not from the
			// seconds field above.
			secondsconverted = Convert.ToInt32((int)((Time.time - curseconds) % 60));
			if(seconds >= 60)
			{
				minutes++;
			}
			if(minutes >= 60)
			{
				minutes = 0;
				hours++;
			}
			// No zero padding: one minute five seconds shows as "1:5".
			curtime.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty,minutes),":"),secondsconverted);
			distanceTravelled += (this.myTransform.position - lastPosition).magnitude;
			lastPosition = this.myTransform.position;
			// Example: 1234 units travelled gives 12.34, times 10 is 123.4, rounded to 123,
			// divided by 10 gives 12.3.
			trip = Mathf.Round((distanceTravelled / 100) * 10F)/  10F;
			carsleftgui.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty,trip),"km");
			if(flying  &&  !(Time.time <= nextFire1))
			{
				nextFire1 = Time.time + fireRate1;
				accelerationfire.Emit();
			}
			// Landing resets the jump count, so two jumps are allowed between landings.
			if(controller.isGrounded)
			{
				jumpcounter = 0;
			}
			// Only touches in the Began phase count as taps; the tutorial page is tested first so
			// dismissing it cannot also trigger a jump.
			if(Input.touchCount > 0)
			{
				int a = 0;
				for(; a < Input.touchCount; a++)
				{
					Touch b = Input.GetTouch(a);
					if(b.phase == TouchPhase.Began)
					{
						if(firsttime.HitTest(b.position)  &&  firsttime.enabled == true)
						{
							this.GetComponent<AudioSource>().Play();
							Time.timeScale = 1;
							AudioListener.pause = false;
							firsttime.enabled = false;
							this.GetComponent<AudioSource>().PlayOneShot(click);
							// After three dismissals FirstTime is cleared, so MakeCoins and
							// NextCar stop pausing with tutorial pages.
							firsttimecounter++;
							if(firsttimecounter >= 3)
							{
								FirstTime = false;
							}
							camera1.SendMessage("RemoveStars", SendMessageOptions.DontRequireReceiver);
						}
						else
						{
							// Either the turboarea or handbreak button jumps, and neither works
							// during a crash, the jetpack or the boost.
							if(StartNow  &&  (turboarea.HitTest(b.position)  &&  !smashed  &&  !UsingJetPac  &&  !YieldForMe)  || StartNow  &&  handbreak.HitTest(b.position)  &&  !smashed  &&  !UsingJetPac  &&  !YieldForMe)
							{
								if(jumpcounter <2)
								{
									jumpcounter++;
									skidding = true;
									accelerationfire.Emit();
									this.GetComponent<AudioSource>().pitch = 1.0F;
									this.GetComponent<AudioSource>().volume = 1.0F;
									this.GetComponent<AudioSource>().PlayOneShot(accelerationexplode);
									StartCoroutine(ChangePosition());
									helianimation.wrapMode = WrapMode.Clamp;
									helianimation["ManJump"].speed = 1;
									helianimation.Play("ManJump");
								}
							}
							else
							{
								// The menu button only stops and pauses audio here; no scene is
								// loaded by this branch.
								if(menu.HitTest(b.position))
								{
									this.GetComponent<AudioSource>().Stop();
									this.GetComponent<AudioSource>().PlayOneShot(click);
									AudioListener.pause = true;
								}
								else
								{
									if(restart.HitTest(b.position))
									{
										this.GetComponent<AudioSource>().Stop();
										this.GetComponent<AudioSource>().PlayOneShot(click);
										StartCoroutine(loadrestart());
									}
								}
							}
						}
					}
					// Holding a button with the jetpack on gives lift: above y = 4 the player is
					// clamped to 4, otherwise y speed is set to 5 and gravity then wears it down.
					if(UsingJetPac  &&  b.phase == TouchPhase.Stationary  || UsingJetPac  &&  b.phase == TouchPhase.Moved)
					{
						if(StartNow  &&  (turboarea.HitTest(b.position)  &&  !smashed)  || StartNow  &&  handbreak.HitTest(b.position)  &&  !smashed)
						{
							if(this.myTransform.position.y > 4)
							{
								float maxHeight = 4;
								var pos = this.myTransform.position;
								pos.y = maxHeight;
								this.myTransform.position = pos;
							}
							else
							{
								moveDirection.y = 5;
							}
							if(!helianimation.IsPlaying("ManIdle"))
							{
								helianimation.wrapMode = WrapMode.Loop;
								helianimation["ManIdle"].speed = 1;
								helianimation.Play("ManIdle");
							}
						}
					}
					else
					{
						// Run animation speed follows the state: 1 normal, 2 while chasing, 4
						// during the boost; jump and attack clips are not interrupted.
						if(!smashed)
						{
							if(!helianimation.IsPlaying("ManJump")  &&  !chasing  &&  StartNow  &&  !helianimation.IsPlaying("ManAttack2")  &&  !UsingJetPac  &&  !YieldForMe ||  !helianimation.IsPlaying("ManJump")   &&  !chasing  &&  StartNow  &&  !helianimation.IsPlaying("ManAttack2")  && controller.isGrounded)
							{
								if(YieldForMe)
								{
									helianimation.wrapMode = WrapMode.Loop;
									helianimation["ManRun"].speed = 4;
									helianimation.Play("ManRun");
								}
								else
								{
									helianimation.wrapMode = WrapMode.Loop;
									helianimation["ManRun"].speed = 1;
									helianimation.Play("ManRun");
								}
							}
							else
							{
								if(!helianimation.IsPlaying("ManJump")  &&  chasing  &&  !UsingJetPac ||  !helianimation.IsPlaying("ManJump")   &&  chasing  &&  controller.isGrounded)
								{
									helianimation.wrapMode = WrapMode.Loop;
									helianimation["ManRun"].speed = 2;
									helianimation.Play("ManRun");
								}
								else
								{
									if(YieldForMe  &&  !helianimation.IsPlaying("ManJump"))
									{
										helianimation.wrapMode = WrapMode.Loop;
										helianimation["ManRun"].speed = 4;
										helianimation.Play("ManRun");
									}
								}
							}
						}
					}
				}
			}
			// The same animation choice runs once per frame outside the touch loop, so the speed
			// changes even with no finger down.
			if(!smashed)
			{
				if(!helianimation.IsPlaying("ManJump")  &&  !chasing  &&  StartNow  &&  !helianimation.IsPlaying("ManAttack2")  &&  !UsingJetPac  &&  !YieldForMe || !helianimation.IsPlaying("ManJump")   &&  !chasing  &&  StartNow  &&  !helianimation.IsPlaying("ManAttack2")  && controller.isGrounded  &&  !YieldForMe)
				{
					helianimation.wrapMode = WrapMode.Loop;
					helianimation["ManRun"].speed = 1;
					helianimation.Play("ManRun");
				}
				else
				{
					if(!helianimation.IsPlaying("ManJump")  &&  chasing  &&  !UsingJetPac ||  !helianimation.IsPlaying("ManJump")   &&  chasing  &&  controller.isGrounded)
					{
						helianimation.wrapMode = WrapMode.Loop;
						helianimation["ManRun"].speed = 2;
						helianimation.Play("ManRun");
					}
					else
					{
						if(YieldForMe  &&  !helianimation.IsPlaying("ManJump"))
						{
							helianimation.wrapMode = WrapMode.Loop;
							helianimation["ManRun"].speed = 4;
							helianimation.Play("ManRun");
						}
					}
				}
			}
		}
		// z is forced to -jumpZSpeed each frame until a crash, after which z keeps its last value;
		// y loses gravity times deltaTime, about 0.33 per frame at 60 fps with gravity 20.
		if(StartNow)
		{
			if(!smashed)
			{
				moveDirection.z = -jumpZSpeed;
			}
			moveDirection.y = moveDirection.y - gravity * Time.deltaTime;
			controller.Move(moveDirection * Time.deltaTime);
		}
		return;
	}
	/// <summary>
	/// Returns the current position with no offset.
	/// </summary>
	public virtual Vector3 Target()
	{
		return myTransform.position;
	}
	/// <summary>
	/// Starts a jump: normal jumps use jumpYSpeed, while during the boost a fixed y speed of 10 is
	/// used and the jump clip is played here. Dust shows only if the jump starts on the ground.
	/// </summary>
	public virtual IEnumerator ChangePosition()
	{
		if(!(YieldForMe))
		{
			moveDirection.y = jumpYSpeed;
			moveDirection.z = jumpZSpeed;
		}
		else
		{
			helianimation.wrapMode = WrapMode.Clamp;
			helianimation["ManJump"].speed = 1.2F;
			helianimation.Play("ManJump");
			moveDirection.y = 10;
			moveDirection.z = 1;
		}
		if(controller.isGrounded)
		{
			groundDustEffect.GetComponent<ParticleEmitter>().Emit();
		}
		// skidding stays set for 0.2 s of scaled time after the jump starts.
		yield return new WaitForSeconds(0.2F);
		skidding = false;
	}
	public virtual void endrace()
	{
		return;
	}
	/// <summary>
	/// One chase cycle: checks for the finish, plays radio chatter after a random wait, then spawns
	/// the enemy ahead and starts the chase. It runs from Start and again after each enemy is hit,
	/// so the finish check only happens at those points.
	/// </summary>
	public virtual IEnumerator NextCar()
	{
		// Fireworks appear once the trip passes tripdistance, and only in scenes that set one of
		// the two level flags; finishlinepos is 80 units ahead.
		if(!(trip <= tripdistance))
		{
			if(ShowUnlockLevelMessage==true  &&  finishlineshowed == false || ShowStarsOnly == true  &&  finishlineshowed == false)
			{
				finishlinepos = this.myTransform.position;
				finishlinepos.z = finishlinepos.z - 80;
				UnityEngine.Object.Instantiate(FireWorks, finishlinepos, FireWorks.transform.rotation);
				finishlineshowed = true;
			}
		}
		chatter = true;
		if(NextCarRate == 1)
		{
			// Random.Range with ints excludes the upper bound: this waits 15 to 19 whole seconds,
			// and WaitForSeconds stalls while timeScale is 0.
			yield return new WaitForSeconds(UnityEngine.Random.Range(15,20));
			// Range(1,9) gives 1 to 8, so policechatter needs at least nine clips and index 0 is
			// never played.
			whichchatter = UnityEngine.Random.Range(1,9);
			this.GetComponent<AudioSource>().Stop();
			camera1.GetComponent<AudioSource>().Stop();
			this.GetComponent<AudioSource>().volume = 1.0F;
			this.GetComponent<AudioSource>().pitch = 1.0F;
			this.GetComponent<AudioSource>().PlayOneShot(policechatter[whichchatter]);
		}
		else
		{
			if(NextCarRate == 2)
			{
				yield return new WaitForSeconds(UnityEngine.Random.Range(12,17));
				whichchatter = UnityEngine.Random.Range(1,9);
				this.GetComponent<AudioSource>().Stop();
				camera1.GetComponent<AudioSource>().Stop();
				this.GetComponent<AudioSource>().volume = 1.0F;
				this.GetComponent<AudioSource>().pitch = 1.0F;
				this.GetComponent<AudioSource>().PlayOneShot(policechatter[whichchatter]);
			}
			else
			{
				if(NextCarRate == 3)
				{
					yield return new WaitForSeconds(UnityEngine.Random.Range(10,15));
					whichchatter = UnityEngine.Random.Range(1,9);
					this.GetComponent<AudioSource>().Stop();
					camera1.GetComponent<AudioSource>().Stop();
					this.GetComponent<AudioSource>().volume = 1.0F;
					this.GetComponent<AudioSource>().pitch = 1.0F;
					this.GetComponent<AudioSource>().PlayOneShot(policechatter[whichchatter]);
				}
				else
				{
					yield return new WaitForSeconds(UnityEngine.Random.Range(8,12));
					whichchatter = UnityEngine.Random.Range(1,9);
					this.GetComponent<AudioSource>().Stop();
					camera1.GetComponent<AudioSource>().Stop();
					this.GetComponent<AudioSource>().volume = 1.0F;
					this.GetComponent<AudioSource>().pitch = 1.0F;
					this.GetComponent<AudioSource>().PlayOneShot(policechatter[whichchatter]);
				}
			}
		}
		// A further 4 s lets the chatter clip play before the camera is adjusted and normal audio
		// resumes.
		yield return new WaitForSeconds(4);
		camera1.SendMessage("AdjustSmoothTime", SendMessageOptions.DontRequireReceiver);
		if(FirstTime==true)
		{
			firsttime.texture = MyMaterial[12];
			firsttime.enabled = true;
			Time.timeScale = 0;
			AudioListener.pause = true;
			this.GetComponent<AudioSource>().Stop();
		}
		this.GetComponent<AudioSource>().Play();
		camera1.GetComponent<AudioSource>().Play();
		chatter = false;
		// The enemy spawns 70 to 100 units ahead at x = 0, y = -2, and only if the player has not
		// crashed.
		BadGuyPos = this.myTransform.position;
		BadGuyPos.z = BadGuyPos.z - UnityEngine.Random.Range(70.0F,100.0F);
		BadGuyPos.y = -2;
		BadGuyPos.x = 0;
		if(!smashed)
		{
			sirensnd.GetComponent<AudioSource>().Play();
			CurCarChoosen = UnityEngine.Object.Instantiate(BadGuy, BadGuyPos, BadGuy.transform.rotation) as GameObject;
			// chasing drives the siren lights, turbo renderers and faster run animation in Update.
			chasing = true;
			sirenpole.SetActiveRecursively(true);
			if(!UsingJetPac)
			{
				helianimation.wrapMode = WrapMode.Loop;
				helianimation["ManRun"].speed = 2;
				helianimation.Play("ManRun");
			}
		}
	}
	/// <summary>
	/// Ends the chase and crashes the player.
	/// </summary>
	public virtual void GotAway()
	{
		chasing = false;
		sirensnd.GetComponent<AudioSource>().Stop();
		StartCoroutine(Detonate());
		return;
	}
	/// <summary>
	/// Places the next obstacle ahead of the farthest existing one, at a gap chosen by MakeCarRate,
	/// in one of two lanes.
	/// </summary>
	public virtual void MakeNewObstacle()
	{
		// FindFarthest returns null when nothing is tagged "Obstacle", so at least one must exist.
		CarPos = FindFarthest().transform.position;
		if(MakeCarRate == 1)
		{
			CarPos.z = CarPos.z - UnityEngine.Random.Range(80.0F,85.0F);
		}
		else
		{
			if(MakeCarRate == 2)
			{
				CarPos.z = CarPos.z - UnityEngine.Random.Range(75.0F,80.0F);
			}
			else
			{
				if(MakeCarRate == 3)
				{
					CarPos.z = CarPos.z - UnityEngine.Random.Range(70.0F,75.0F);
				}
				else
				{
					if(MakeCarRate == 4)
					{
						CarPos.z = CarPos.z - UnityEngine.Random.Range(66.0F,71.0F);
					}
					else
					{
						if(MakeCarRate == 5)
						{
							CarPos.z = CarPos.z - UnityEngine.Random.Range(64.0F,69.0F);
						}
						else
						{
							if(MakeCarRate == 6)
							{
								CarPos.z = CarPos.z - UnityEngine.Random.Range(62.0F,67.0F);
							}
							else
							{
								if(MakeCarRate == 7)
								{
									CarPos.z = CarPos.z - UnityEngine.Random.Range(60.0F,65.0F);
								}
								else
								{
									if(MakeCarRate == 8)
									{
										CarPos.z = CarPos.z - UnityEngine.Random.Range(58.0F,63.0F);
									}
									else
									{
										if(MakeCarRate == 9)
										{
											CarPos.z = CarPos.z - UnityEngine.Random.Range(56.0F,61.0F);
										}
										else
										{
											if(MakeCarRate == 10)
											{
												CarPos.z = CarPos.z - UnityEngine.Random.Range(54.0F,59.0F);
											}
											else
											{
												if(MakeCarRate == 11)
												{
													CarPos.z = CarPos.z - UnityEngine.Random.Range(52.0F,57.0F);
												}
												else
												{
													// With farthest z at -300 the new obstacle lands
													// between -355 and -350.
													CarPos.z = CarPos.z - UnityEngine.Random.Range(50.0F,55.0F);
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// randx is 0 to 9, so each lane, x = -2.5 or 2.5, has an even chance.
		randx = UnityEngine.Random.Range(0,10);
		if(randx < 5)
		{
			CarPos.x = -2.5F;
		}
		else
		{
			CarPos.x = 2.5F;
		}
		UnityEngine.Object.Instantiate(ObstacleLeft, CarPos, ObstacleLeft.transform.rotation);
		return;
	}
	/// <summary>
	/// Picks the "Obstacle"-tagged object with the largest z distance from the player; the strict
	/// comparison keeps the first of equal distances and never picks one at distance 0.
	/// </summary>
	public virtual GameObject FindFarthest()
	{
		GameObject[] obstacles = GameObject.FindGameObjectsWithTag("Obstacle");
		float maxDistance = 0;
		GameObject target = null;
		for(int i = 0; i < obstacles.Length; i++)
		{
			var obj = obstacles[i];
			float distance = Mathf.Abs(obj.transform.position.z - this.myTransform.position.z);
			if(!(distance <= maxDistance))
			{
				target = obj;
				maxDistance = distance;
			}
		}
		return target;
	}
	/// <summary>
	/// A coroutine, so the pickup branches can wait out the power-up timers inside the callback.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter(Collider other)
	{
		float speedvalue = 40.0F;
		if((other.gameObject)!=null)
		{
			// A "Jump" trigger during the boost launches a jump, since touch jumps are blocked
			// then.
			if(YieldForMe==true  &&  other.gameObject.tag=="Jump")
			{
				skidding = true;
				accelerationfire.Emit();
				this.GetComponent<AudioSource>().pitch = 1.0F;
				this.GetComponent<AudioSource>().volume = 1.0F;
				this.GetComponent<AudioSource>().PlayOneShot(accelerationexplode);
				StartCoroutine(ChangePosition());
			}
			if(other.gameObject.tag == "Coin")
			{
				this.GetComponent<AudioSource>().volume = 1.0F;
				this.GetComponent<AudioSource>().pitch = 1.0F;
				this.GetComponent<AudioSource>().PlayOneShot(CoinSound);
				Cash = Cash + CoinsValue;
				CashEarned = CashEarned + CoinsValue;
				GameObject.Destroy(other.gameObject);
				newpos = this.myTransform.position;
				newpos.z = newpos.z - 10;
				Points3D.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Cash $",CoinsValue);
				UnityEngine.Object.Instantiate(Points3D, newpos, camera1.transform.rotation);
			}
			else
			{
				if(other.gameObject.tag == "PickUpYield")
				{
					this.GetComponent<AudioSource>().volume = 1.0F;
					this.GetComponent<AudioSource>().pitch = 1.0F;
					this.GetComponent<AudioSource>().PlayOneShot(PickUpSound);
					GameObject.Destroy(other.gameObject);
					newpos = this.myTransform.position;
					newpos.z = newpos.z - 5;
					Points3D.text = "Yield";
					UnityEngine.Object.Instantiate(Points3D, newpos, camera1.transform.rotation);
					YieldForMe = true;
					// Boost doubles the forward speed from 20 to 40 until Update's landing check
					// restores 20.
					jumpZSpeed = Convert.ToInt32(speedvalue);
					turbo1.enabled = true;
					turbo2.enabled = true;
					YieldGUI.enabled = true;
					{
						// With YieldDuration 10 the icon stays steady 4 s, then twelve 0.5 s steps
						// blink it for 6 s, then Update is allowed to end the boost on a "House"
						// surface.
						yield return new WaitForSeconds(YieldDuration - 6);
						YieldGUI.enabled = false;
						yield return new WaitForSeconds(0.5F);
						YieldGUI.enabled = true;
						yield return new WaitForSeconds(0.5F);
						YieldGUI.enabled = false;
						yield return new WaitForSeconds(0.5F);
						YieldGUI.enabled = true;
						yield return new WaitForSeconds(0.5F);
						YieldGUI.enabled = false;
						yield return new WaitForSeconds(0.5F);
						YieldGUI.enabled = true;
						yield return new WaitForSeconds(0.5F);
						YieldGUI.enabled = false;
						yield return new WaitForSeconds(0.5F);
						YieldGUI.enabled = true;
						yield return new WaitForSeconds(0.5F);
						YieldGUI.enabled = false;
						yield return new WaitForSeconds(0.5F);
						YieldGUI.enabled = true;
						yield return new WaitForSeconds(0.5F);
						YieldGUI.enabled = false;
						yield return new WaitForSeconds(0.5F);
						YieldGUI.enabled = true;
						yield return new WaitForSeconds(0.5F);
						backfromyield = true;
					}
				}
				else
				{
					if(other.gameObject.tag == "PickUpInvisible")
					{
						JetPac.SetActiveRecursively(true);
						UsingJetPac = true;
						helianimation.wrapMode = WrapMode.Loop;
						helianimation["ManIdle"].speed = 1;
						helianimation.Play("ManIdle");
						this.GetComponent<AudioSource>().volume = 1.0F;
						this.GetComponent<AudioSource>().pitch = 1.0F;
						this.GetComponent<AudioSource>().PlayOneShot(PickUpSound);
						GameObject.Destroy(other.gameObject);
						newpos = this.myTransform.position;
						newpos.z = newpos.z - 40;
						Points3D.text = "Invisible";
						UnityEngine.Object.Instantiate(Points3D, newpos, camera1.transform.rotation);
						InvisibleGUI.enabled = true;
						// The player's collider becomes a trigger for the whole jetpack time;
						// Update's landing check turns it back.
						this.GetComponent<Collider>().isTrigger = true;
						{
							yield return new WaitForSeconds(InvisibleDuration - 6);
							InvisibleGUI.enabled = false;
							yield return new WaitForSeconds(0.5F);
							InvisibleGUI.enabled = true;
							yield return new WaitForSeconds(0.5F);
							InvisibleGUI.enabled = false;
							yield return new WaitForSeconds(0.5F);
							InvisibleGUI.enabled = true;
							yield return new WaitForSeconds(0.5F);
							InvisibleGUI.enabled = false;
							yield return new WaitForSeconds(0.5F);
							InvisibleGUI.enabled = true;
							yield return new WaitForSeconds(0.5F);
							InvisibleGUI.enabled = false;
							yield return new WaitForSeconds(0.5F);
							InvisibleGUI.enabled = true;
							yield return new WaitForSeconds(0.5F);
							InvisibleGUI.enabled = false;
							yield return new WaitForSeconds(0.5F);
							InvisibleGUI.enabled = true;
							yield return new WaitForSeconds(0.5F);
							InvisibleGUI.enabled = false;
							yield return new WaitForSeconds(0.5F);
							InvisibleGUI.enabled = true;
							yield return new WaitForSeconds(0.5F);
							backfrominvisible = true;
						}
					}
					else
					{
						if(other.gameObject.tag == "Glass")
						{
							other.gameObject.SendMessage("BreakGlass", SendMessageOptions.DontRequireReceiver);
						}
						else
						{
							if(other.gameObject.tag == "Finish")
							{
								other.gameObject.SendMessage("EmitFireWorks", SendMessageOptions.DontRequireReceiver);
								// Reaching the finish rates the run and freezes time.
								WinGame();
							}
							else
							{
								if(other.gameObject.tag == "DeathCollider"  || other.gameObject.tag == "Obstacle")
								{
									StartCoroutine(Detonate());
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Hitting the enemy ends the chase: attack animation unless on the jetpack, the enemy is told
	/// it was smashed, effects play, and after the attack clip the next chase cycle starts.
	/// </summary>
	public virtual IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
	{
		if(hit.gameObject.tag == "BadGuy"  &&  !smashed)
		{
			if(!UsingJetPac)
			{
				helianimation.wrapMode = WrapMode.Clamp;
				helianimation["ManAttack2"].speed = 5;
				helianimation.Play("ManAttack2");
			}
			hit.gameObject.SendMessage("Smashed", SendMessageOptions.DontRequireReceiver);
			Sparkles01.Emit();
			Sparkles02.Emit();
			yield return new WaitForSeconds(0.1F);
			collisionsmoke.Emit();
			collisionglass.Emit();
			chasing = false;
			sirenpole.SetActiveRecursively(false);
			sirensnd.GetComponent<AudioSource>().Stop();
			// The run animation comes back only after the full attack clip length has passed.
			if(!smashed  &&  !UsingJetPac)
			{
				yield return new WaitForSeconds(helianimation["ManAttack2"].clip.length);
				helianimation.wrapMode = WrapMode.Loop;
				helianimation["ManRun"].speed = 1;
				helianimation.Play("ManRun");
			}
			StartCoroutine(NextCar());
		}
	}
	public virtual void AddCash(int val)
	{
		Cash = Cash + val;
		CashEarned = CashEarned + val;
		return;
	}
	/// <summary>
	/// Each call adds one to the static count used for the rating and the end bonus.
	/// </summary>
	public virtual void CarDamaged()
	{
		carsleft++;
		return;
	}
	/// <summary>
	/// Shows floating "Busted" text 10 units ahead and adds the points to both cash totals.
	/// </summary>
	public virtual void HitCar(int gotpoints)
	{
		this.newpos = this.myTransform.position;
		this.newpos.z = this.newpos.z - 10;
		var points = gotpoints;
		Points3D.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Busted $",points);
		UnityEngine.Object.Instantiate(Points3D, this.newpos, camera1.transform.rotation);
		Cash = Cash + points;
		CashEarned = CashEarned + points;
		return;
	}
	/// <summary>
	/// Like HitCar, but the floating text sits 40 units ahead.
	/// </summary>
	public virtual void MadeWhellie(int gotpoints)
	{
		this.newpos = this.myTransform.position;
		this.newpos.z = this.newpos.z - 40;
		var points = gotpoints;
		Points3D.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Whellie $",points);
		UnityEngine.Object.Instantiate(Points3D, this.newpos, camera1.transform.rotation);
		Cash = Cash + points;
		CashEarned = CashEarned + points;
		return;
	}
	/// <summary>
	/// Crash sequence, run once thanks to smashed: stops the enemy, sirens and audio, sets the bike
	/// on fire, then reveals the results one line per 0.5 s before saving cash and disabling this
	/// component, which stops Update.
	/// </summary>
	public virtual IEnumerator Detonate()
	{
		if(!smashed)
		{
			smashed = true;
			JetPac.SetActiveRecursively(false);
			sirenpole.SetActiveRecursively(false);
			helianimation.wrapMode = WrapMode.Clamp;
			helianimation["ManDeath"].speed = 1;
			helianimation.Play("ManDeath");
			this.GetComponent<Collider>().isTrigger = false;
			camera1.gameObject.SendMessage("followdown", SendMessageOptions.DontRequireReceiver);
			var BadGuy = GameObject.FindWithTag("BadGuy");
			if(BadGuy!=null)
			{
				BadGuy.SendMessage("StopAll", SendMessageOptions.DontRequireReceiver);
			}
			// Except in Scene22 to Scene24, every object tagged "Buses" is also told to stop.
			if(Application.loadedLevelName!="Scene22" &&  Application.loadedLevelName!="Scene23" &&  Application.loadedLevelName!="Scene24")
			{
				GameObject[] ExistBus = GameObject.FindGameObjectsWithTag("Buses");
				for (int i = 0; i < ExistBus.Length; i++)
				{
					var gameitem = ExistBus[i];
					gameitem.SendMessage("StopAll", SendMessageOptions.DontRequireReceiver);
				}
			}
			sirensnd.GetComponent<AudioSource>().Stop();
			turbo1.enabled = false;
			turbo2.enabled = false;
			this.GetComponent<AudioSource>().Stop();
			this.GetComponent<AudioSource>().PlayOneShot(carexplode);
			camera1.GetComponent<AudioSource>().Stop();
			this.GetComponent<AudioSource>().volume = 1.0F;
			this.GetComponent<AudioSource>().pitch = 1.0F;
			yield return new WaitForSeconds(0.5F);
			Vector3 firepos = BikeMount.position;
			GameObject clone = UnityEngine.Object.Instantiate(carfire, firepos, myTransform.rotation) as GameObject;
			// Parenting the fire to BikeMount makes it follow the mount.
			clone.transform.parent = BikeMount;
			yield return new WaitForSeconds(1.0F);
			this.GetComponent<AudioSource>().PlayOneShot(scorecount);
			finishlinestats.enabled = true;
			yield return new WaitForSeconds(0.5F);
			this.GetComponent<AudioSource>().PlayOneShot(scorecount);
			carsdestroyed.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty,carsleft);
			carsdestroyed.enabled = true;
			yield return new WaitForSeconds(0.5F);
			this.GetComponent<AudioSource>().PlayOneShot(scorecount);
			cashearned.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("$",CashEarned);
			cashearned.enabled = true;
			yield return new WaitForSeconds(0.5F);
			this.GetComponent<AudioSource>().PlayOneShot(scorecount);
			totaltime.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty,minutes),":"),secondsconverted);
			totaltime.enabled = true;
			yield return new WaitForSeconds(0.5F);
			this.GetComponent<AudioSource>().PlayOneShot(scorecount);
			// Bonus is carsleft times trip rounded: 3 and 12.3 give 36.9, which rounds to 37; it
			// goes to Cash and is saved at once.
			bonus.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("$",Mathf.RoundToInt((carsleft * trip)));
			bonus.enabled = true;
			Cash = Cash + Mathf.RoundToInt((carsleft * trip));
			PlayerPrefs.SetInt("MyCash", Cash);
			helianimation.Stop();
			camera1.gameObject.SendMessage("rotate", SendMessageOptions.DontRequireReceiver);
			enabled = false;
		}
	}
	/// <summary>
	/// Finish handling: shows the level-end page, rates the run from carsleft against cars, saves
	/// cash and freezes time.
	/// </summary>
	public virtual void WinGame()
	{
		endrace();
		if(ShowUnlockLevelMessage==true)
		{
			ShowUnlockLevelMessage = false;
			// Scenes outside this list get page 14 and listed scenes page 15; page 16 is for
			// levels already starred.
			if(Application.loadedLevelName!="Scene03" &&  Application.loadedLevelName!="Scene06" &&  Application.loadedLevelName!="Scene09" &&  Application.loadedLevelName!="Scene012" &&  Application.loadedLevelName!="Scene015" &&  Application.loadedLevelName!="Scene018" &&  Application.loadedLevelName!="Scene021" &&  Application.loadedLevelName!="Scene024" &&  Application.loadedLevelName!="Scene027" && Application.loadedLevelName!="Scene030")
			{
				firsttime.texture = MyMaterial[14];
			}
			else
			{
				firsttime.texture = MyMaterial[15];
			}
		}
		else
		{
			if(ShowStarsOnly == true)
			{
				ShowStarsOnly = false;
				firsttime.texture = MyMaterial[16];
			}
		}
		firsttime.enabled = true;
		// Integer math before the float store: carsleft 15 of 16 gives 93, one star; 16 of 16
		// gives 100, three stars; 94 to 99 gives two. A carsleft above cars also gives two.
		myvalue = ((carsleft * 100) / cars);
		if(myvalue == 100)
		{
			myvalueconverted = 3;
		}
		else
		{
			if(!(myvalue < 94))
			{
				myvalueconverted = 2;
			}
			else
			{
				myvalueconverted = 1;
			}
		}
		camera1.SendMessage("TotalDamage", myvalueconverted, SendMessageOptions.DontRequireReceiver);
		PlayerPrefs.SetInt("MyCash", Cash);
		Time.timeScale = (float)0;
		return;
	}
	public virtual IEnumerator loadmenu()
	{
		yield return new WaitForSeconds(0.5F);
		Time.timeScale = 1;
		Application.LoadLevel("Menu");
	}
	/// <summary>
	/// timeScale is restored before the wait, because WaitForSeconds uses scaled time and would
	/// never end after WinGame froze it.
	/// </summary>
	public virtual IEnumerator loadrestart()
	{
		Time.timeScale = 1;
		yield return new WaitForSeconds(0.5F);
		Application.LoadLevel(Application.loadedLevel);
	}
	/// <summary>
	/// Schedules the three spawners, each first firing after its interval and then every interval.
	/// InvokeRepeating copies the interval values current when this runs, so the values read in
	/// Start apply only if this runs after Start.
	/// </summary>
	public virtual void Main()
	{
		InvokeRepeating("MakeCoins", CoinsHowOften, CoinsHowOften);
		InvokeRepeating("MakeInvisible", PickUpInvisibleHowOften, PickUpInvisibleHowOften);
		InvokeRepeating("MakeYield", PickUpYieldHowOften, PickUpYieldHowOften);
	}
}
