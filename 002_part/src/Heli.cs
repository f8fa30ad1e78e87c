/*
 * Runs a player helicopter that moves along negative z on two lanes at x = ±2.1, switches lanes on
 * touch, chases one chosen car at a time with its guns, and collects pickups. Start reads upgrade
 * tiers and the chosen model from PlayerPrefs, configures the level by scene name, and launches
 * the NextCar coroutine, which picks the farthest tagged car and sets chasing. Update and
 * FixedUpdate share the chasing, smashed and LeftOrRight state to drive the HUD, siren, lane lerp
 * and gun aiming. Public handlers such as GotAway, MakeNew and HitCar spawn traffic and add cash.
 * A run ends either in Detonate, which plays the crash and score sequence and saves Cash, or in
 * WinGame at the finish trigger, which rates stars and freezes time.
 */
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;

/// <summary>
/// The two RequireComponent attributes guarantee the AudioSource and Rigidbody that most methods
/// fetch with GetComponent on this object.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(Rigidbody))]
public class Heli : MonoBehaviour {
	/// <summary>
	/// Touch area that moves the helicopter to the Left lane; Update honours it only while
	/// LeftOrRight is Right.
	/// </summary>
	public GUITexture handbreak;
	/// <summary>
	/// Clip played by ChangePosition after a lane change; Start replaces it with policechatter[10]
	/// for models 1 to 6.
	/// </summary>
	public AudioClip carskid;
	public AudioClip crashsmall;
	public AudioClip crashbig;
	
	private float countup = 0;
	private float countdown = 0;
	private bool braking = false;
	
	private float fireRate = 3f;
	private float nextFire = 0;

	/// <summary>
	/// Minimum interval in seconds between accelerationfire bursts while flying; nextFire1 holds
	/// the earliest Time.time for the next burst.
	/// </summary>
	private float fireRate1 = 0.1f;
	private float nextFire1 = 0;

	/// <summary>
	/// Period of the siren light toggle during a chase: each second Update swaps which of bluelight
	/// and redlight is active.
	/// </summary>
	private float fireRate2 = 1f;
	private float nextFire2 = 0;

	/// <summary>
	/// Local y of the rigidbody's center of mass, applied once in Start.
	/// </summary>
	public float cogY;
	public Transform groundDustEffect;

	/// <summary>
	/// The wait runs on scaled time before timeScale is restored, so it completes only while time
	/// is running; the Menu scene then loads.
	/// </summary>
	public IEnumerator loadmenu () {
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 1;
		Application.LoadLevel(("Menu"));
	}
	
	/// <summary>
	/// Restores timeScale to 1 before waiting, so the half-second delay elapses even when WinGame
	/// or the first-time overlay froze time; then it reloads the current level.
	/// </summary>
	public IEnumerator loadrestart () {
		Time.timeScale = 1;
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// Spawns one crane 200 to 220 units ahead along -z at a fixed height. whichcrane comes from
	/// the integer Random.Range(1,4), giving 1, 2 or 3. The left crane at x=10 therefore has a
	/// one-in-three chance, and the right crane at x=-10 has two in three. Once smashed,
	/// CancelInvoke stops every pending Invoke on this component, including the coin and pickup
	/// spawners.
	/// </summary>
	public void MakeCranes () {
		if (!smashed) {
			CranePos = myTransform.position;
			CranePos.y = 6.091173f;
			CranePos.z = CranePos.z - UnityEngine.Random.Range(200f,220f);
			whichcrane = (int)UnityEngine.Random.Range(1,4);
			if (whichcrane==1) {
				CranePos.x = 10.0f;
			Instantiate(CraneLeft, CranePos, CraneLeft.transform.rotation);
			} else {
				CranePos.x = -10.0f;
			Instantiate(CraneRight, CranePos, CraneRight.transform.rotation);
			}
		} else {
			CancelInvoke();
		}
		
	}
	
	/// <summary>
	/// Places a row of five coins in the lane opposite the last one used, starting 70 units ahead
	/// and spaced 70 apart. From a helicopter z of -1000 they land at -1070, -1140, -1210, -1280
	/// and -1350. While FirstTime is set, it first shows tutorial texture 11 and freezes time and
	/// audio.
	/// </summary>
	public void MakeCoins () {
		if (!smashed) {
		if (FirstTime) {
			firsttime.texture = MyMaterial[11];
		firsttime.enabled = true;
		Time.timeScale = 0;
		AudioListener.pause = true;
		GetComponent<AudioSource>().Stop();
		}
		CoinsPos.z = myTransform.position.z;
		CoinsPos.y = 8.582615f;
		// CoinsPos persists between calls and is shared with MakeInvisible and MakeYield, so each
		// spawn flips the lane. Any x other than exactly -2.1, such as the helicopter's own x in
		// the middle of a lerp, becomes -2.1.
		if (CoinsPos.x == -2.1f) {
			CoinsPos.x = 2.1f;
		} else {
			CoinsPos.x = -2.1f;
		}
		int index = 0;
		while (index < 5) {
			CoinsPos.z = CoinsPos.z - 70f;
			UnityEngine.Object.Instantiate(Coins, CoinsPos, Coins.transform.rotation);
			++index;
		}
		} else {
			CancelInvoke();
		}
	}
	
	/// <summary>
	/// Places one invisibility pickup 70 units ahead of the helicopter, in the lane opposite
	/// CoinsPos.x; once smashed it cancels all repeating spawns instead.
	/// </summary>
	public void MakeInvisible () {
		if (!smashed) {
			CoinsPos = myTransform.position;
			CoinsPos.y = 8.582615f;
			if (CoinsPos.x == -2.1f) {
				CoinsPos.x = 2.1f;
			} else {
				CoinsPos.x = -2.1f;
			}
			CoinsPos.z = CoinsPos.z - 70f;
			Instantiate(PickUpInvisible, CoinsPos, PickUpInvisible.transform.rotation);
		} else {
			CancelInvoke();
		}
	}
	
	/// <summary>
	/// Uses the same placement as MakeInvisible but spawns the yield pickup; both overwrite
	/// CoinsPos, so they also decide which lane the next coin row uses.
	/// </summary>
	public void MakeYield () {
		if (!smashed) {
			CoinsPos = myTransform.position;
			CoinsPos.y = 8.582615f;
			if (CoinsPos.x == -2.1f) {
				CoinsPos.x = 2.1f;
			} else {
				CoinsPos.x = -2.1f;
			}
			CoinsPos.z = CoinsPos.z - 70f;
			Instantiate(PickUpYield, CoinsPos, PickUpYield.transform.rotation);
		} else {
			CancelInvoke();
		}
	}
	
	/// <summary>
	/// Gates the clock, speed and trip HUD and all touch handling in Update; turbo, siren, yield
	/// and the post-crash lane pin still run when it is false.
	/// </summary>
	bool queryUserInput = true;
	/// <summary>
	/// Takes a boxed bool and unboxes it through the Boo runtime helper, so callers pass an object,
	/// such as a message argument, rather than a typed bool.
	/// </summary>
	public void SetEnableUserInput(object enableInput) {
		queryUserInput = RuntimeServices.UnboxBoolean(enableInput);
	}
	int myspeed;
	public GUIText myspeedgui;
	bool bought = false;
	bool skidding;
	/// <summary>
	/// Race clock parts derived in Update from Time.time minus curseconds; seconds counts within
	/// the current minute, and secondsconverted is the value displayed.
	/// </summary>
	private int seconds = 0;
	private int secondsconverted = 0;
	private int minutes = 0;
	private int hours = 0;
	private float curseconds;
	public GUIText curtime;
	/// <summary>
	/// Number of Cars-tagged objects found in Start; WinGame divides by it to rate stars.
	/// </summary>
	private int cars = 0;
	[System.NonSerialized]
	public static int carsleft = 0;
	public GUIText carsleftgui;
	
	/// <summary>
	/// Sum of per-frame position deltas in world units; trip is derived from it.
	/// </summary>
	private float distanceTravelled;
	private Vector3 lastPosition;
	public GUITexture turboarea;
	float steercamera;
	float resetTimer = 0.0f;
	private float resetTime = 5.0f;

	private bool flue;
	public AudioClip carexplode;
	public AudioClip carburning;
	public GameObject carfire;
	public GameObject camera1;
	public Renderer carbody;
	public Renderer carwheel01;
	public GameObject carsparks;
	public AudioClip carscratch;
	public ParticleEmitter accelerationfire;
	public AudioClip accelerationexplode;
	[System.NonSerialized]
	public static int Cash = 0;
	public GUIText CashGUI;
	public ParticleEmitter Sparkles01;
	public ParticleEmitter Sparkles02;
	public TextMesh Points3D;
	bool flying;
		int mycars = 0;
	/// <summary>
	/// Overlay textures, indexed 11, 12 and 14 to 16 by the tutorial and finish steps.
	/// </summary>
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
	/// Cash gained in this run only, shown on the results screen; Cash also includes the saved
	/// balance.
	/// </summary>
	int CashEarned;
	public AudioClip FinishFireWorksSND;
	public AudioClip scorecount;
	
	public AudioClip CoinSound;
	
	
		
	private float distanceToGround;
	float myvalue;
	int myvalueconverted;
	
	public GameObject bluelight;
	public GameObject redlight;
	
	GameObject[] CurCar;
	int whichcar;
	int nextcar;
	/// <summary>
	/// True from the moment NextCar picks a target until MakeNew, GotAway or Detonate ends the
	/// chase; it drives turbo, siren and gun aiming.
	/// </summary>
	bool chasing = false;
	string sirencolor = "Blue";
	
	Vector3 v;
	/// <summary>
	/// Target lane, held as the string Left or Right; Left maps to x=+2.1 (leftposition) and Right
	/// to x=-2.1.
	/// </summary>
	string LeftOrRight;
	public GameObject Car;
	public GameObject Bus;
	public GameObject Truck;
	Vector3 CarPos;
	int randx;
	/// <summary>
	/// Set once by Detonate; when it is true, the spawners cancel themselves and Update pins x to
	/// the lane.
	/// </summary>
	bool smashed = false;
	public GameObject sirensnd;
	public Renderer turbo1;
	public Renderer turbo2;
    /// <summary>
    /// Ensures the 5-unit chase boost is added only once per chase and removed once when the chase
    /// ends.
    /// </summary>
    bool addpush = true;
	float leftposition;
	float rightposition;
	
	float trip;
	
	public GameObject FireWorks;
	public GameObject Coins;
	/// <summary>
	/// Seconds between coin rows; Start overwrites the inspector value from PlayerPrefs.
	/// </summary>
	public float CoinsHowOften = 15;
	
	public GameObject PickUpYield;
	public float PickUpYieldHowOften = 40;
	
	public GameObject PickUpInvisible;
	public float PickUpInvisibleHowOften = 70;
	int CoinsSideCount;
	/// <summary>
	/// Spawn point shared by the coin and pickup spawners; its x carries the last lane between
	/// calls.
	/// </summary>
	Vector3 CoinsPos;
	
	/// <summary>
	/// NextCarRate selects the chatter delay range in NextCar, and MakeCarRate selects the spawn
	/// gap used by the Make methods and GotAway; Start sets both per scene.
	/// </summary>
	int NextCarRate;
	int MakeCarRate;
	
	Vector3 newpos;
    /// <summary>
    /// Indices 1 to 8 are drawn as radio chatter; 9 and 10 become the engine and skid clips for
    /// models 1 to 6.
    /// </summary>
    public AudioClip[] policechatter;
	int whichchatter;
	bool chatter = false;
	private Transform myTransform;
	/// <summary>
	/// True on the first run ever; it makes the coin and chase steps show tutorial overlays that
	/// freeze time until tapped.
	/// </summary>
	bool FirstTime;
	public GUITexture firsttime;
	/// <summary>
	/// Counts overlay dismissals; after the third, FirstTime turns off.
	/// </summary>
	int firsttimecounter = 0;
	public AudioClip PickUpSound;
	
	/// <summary>
	/// While true, Update asks the vehicle directly ahead to give way.
	/// </summary>
	bool YieldForMe;
	public int YieldDuration;
	RaycastHit hit;
	Vector3 myypos;
	
	public GUITexture YieldGUI;
	public GUITexture InvisibleGUI;
	public int InvisibleDuration;
	
	bool MadeFinishLine = false;
	
	public int CoinsValue;
	int tripdistance = 0;
	bool ShowUnlockLevelMessage;
	public ParticleEmitter collisionsmoke;
	public ParticleEmitter collisionglass;
	
	bool ShowStarsOnly;
	
	bool finishlineshowed;
	
	//cranes
	public Animation helianimation;
	public GameObject CraneLeft;
	public GameObject CraneRight;
	int whichcrane;
	/// <summary>
	/// Repeat period for MakeCranes in seconds, set per scene in Start.
	/// </summary>
	float CranesHowOften = 3;
	Vector3 CranePos;
	
	public GameObject[] Guns;
	/// <summary>
	/// Records that a start message has already gone to the guns, so FixedUpdate sends it once per
	/// engagement and sends StopShooting once when the target leaves range.
	/// </summary>
	bool StartShooting;
	
	/// <summary>
	/// Car being chased; GotAway compares escaping cars against it.
	/// </summary>
	GameObject CurCarChoosen;
	Vector3 carfuturepos;
	public GameObject Heli01;
	public GameObject Heli02;
	public GameObject Heli03;
	public GameObject Heli04;
	public GameObject Heli05;
	public GameObject Heli06;
	public GameObject Heli07;
	public Transform HeliMount01;
	public Transform HeliMount02;
	public Transform HeliMount03;
	public Transform HeliMount04;
	public Transform HeliMount05;
	public Transform HeliMount06;
	public Transform HeliMount07;
	/// <summary>
	/// Instantiated model for mycars 1 to 6, parented under this transform; the invisibility pickup
	/// sends its messages here.
	/// </summary>
	public GameObject clone;
	float enemyspeedrate;
	/// <summary>
	/// Argument passed with the start-shooting message; set per model in Start.
	/// </summary>
	float GunRate;
	
	Vector3 finishlinepos;
	

	
	/// <summary>
	/// Locks autorotation to landscape left only and forces that orientation. It then resets the
	/// time scale and the clock origin curseconds, so the race timer starts from zero on load.
	/// </summary>
	public void Awake () {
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
		Time.timeScale = 1;
		myTransform = transform;
		seconds = 0;
		secondsconverted=0;
		minutes=0;
		hours = 0;
		curseconds = Time.time;
	}
	
	float changelanespeed;
	
	/// <summary>
	/// Runs once before the first frame: resolves upgrade values, level settings, the helicopter
	/// model, cash and the first-time overlay, then launches NextCar. Order matters: the model
	/// branch sets the audio clip before Play, and the first-time block may Stop it again.
	/// </summary>
	public void Start () {
		// Compared against HasKey results, so the == and != tests read as has-key and not-has-key.
		var doyouhavekey = true;
		changelanespeed = 0.2f;
		
		// Each upgrade is stored as up to five tier keys, and the highest tier present wins. With
		// CashHow03 and CashHow01 saved, CashHow03 is used; with none, the default of 60 applies.
		if (PlayerPrefs.HasKey("CashHow05")==doyouhavekey) {
			CoinsHowOften = PlayerPrefs.GetInt("CashHow05");
		} else if (PlayerPrefs.HasKey("CashHow04")==doyouhavekey) {
			CoinsHowOften = PlayerPrefs.GetInt("CashHow04");
		} else if (PlayerPrefs.HasKey("CashHow03")==doyouhavekey) {
			CoinsHowOften = PlayerPrefs.GetInt("CashHow03");
		} else if (PlayerPrefs.HasKey("CashHow02")==doyouhavekey) {
			CoinsHowOften = PlayerPrefs.GetInt("CashHow02");
		} else if (PlayerPrefs.HasKey("CashHow01")==doyouhavekey) {
			CoinsHowOften = PlayerPrefs.GetInt("CashHow01");
		} else {
			CoinsHowOften = 60;
		}
		if (PlayerPrefs.HasKey("CashVal05")==doyouhavekey) {
			CoinsValue = PlayerPrefs.GetInt("CashVal05");
		} else if (PlayerPrefs.HasKey("CashVal04")==doyouhavekey) {
			CoinsValue = PlayerPrefs.GetInt("CashVal04");
		} else if (PlayerPrefs.HasKey("CashVal03")==doyouhavekey) {
			CoinsValue = PlayerPrefs.GetInt("CashVal03");
		} else if (PlayerPrefs.HasKey("CashVal02")==doyouhavekey) {
			CoinsValue = PlayerPrefs.GetInt("CashVal02");
		} else if (PlayerPrefs.HasKey("CashVal01")==doyouhavekey) {
			CoinsValue = PlayerPrefs.GetInt("CashVal01");
		} else {
			CoinsValue = 5;
		}		
		
		if (PlayerPrefs.HasKey("InvisibleHow05")==doyouhavekey) {
			PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow05");
		} else if (PlayerPrefs.HasKey("InvisibleHow04")==doyouhavekey) {
			PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow04");
		} else if (PlayerPrefs.HasKey("InvisibleHow03")==doyouhavekey) {
			PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow03");
		} else if (PlayerPrefs.HasKey("InvisibleHow02")==doyouhavekey) {
			PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow02");
		} else if (PlayerPrefs.HasKey("InvisibleHow01")==doyouhavekey) {
			PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow01");
		} else {
			PickUpInvisibleHowOften = 70;
		}
		if (PlayerPrefs.HasKey("InvisibleDur05")==doyouhavekey) {
			InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur05");
		} else if (PlayerPrefs.HasKey("InvisibleDur04")==doyouhavekey) {
			InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur04");
		} else if (PlayerPrefs.HasKey("InvisibleDur03")==doyouhavekey) {
			InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur03");
		} else if (PlayerPrefs.HasKey("InvisibleDur02")==doyouhavekey) {
			InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur02");
		} else if (PlayerPrefs.HasKey("InvisibleDur01")==doyouhavekey) {
			InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur01");
		} else {
			InvisibleDuration = 10;
		}		
		
		if (PlayerPrefs.HasKey("YieldHow05")==doyouhavekey) {
			PickUpYieldHowOften = PlayerPrefs.GetInt("YieldHow05");
		} else if (PlayerPrefs.HasKey("YieldHow04")==doyouhavekey) {
			PickUpYieldHowOften = PlayerPrefs.GetInt("YieldHow04");
		} else if (PlayerPrefs.HasKey("YieldHow03")==doyouhavekey) {
			PickUpYieldHowOften = PlayerPrefs.GetInt("YieldHow03");
		} else if (PlayerPrefs.HasKey("YieldHow02")==doyouhavekey) {
			PickUpYieldHowOften = PlayerPrefs.GetInt("YieldHow02");
		} else if (PlayerPrefs.HasKey("YieldHow01")==doyouhavekey) {
			PickUpYieldHowOften = PlayerPrefs.GetInt("YieldHow01");
		} else {
			PickUpYieldHowOften = 40;
		}	
		
		if (PlayerPrefs.HasKey("YieldDur05")==doyouhavekey) {
			YieldDuration = PlayerPrefs.GetInt("YieldDur05");
		} else if (PlayerPrefs.HasKey("YieldDur04")==doyouhavekey) {
			YieldDuration = PlayerPrefs.GetInt("YieldDur04");
		} else if (PlayerPrefs.HasKey("YieldDur03")==doyouhavekey) {
			YieldDuration = PlayerPrefs.GetInt("YieldDur03");
		} else if (PlayerPrefs.HasKey("YieldDur02")==doyouhavekey) {
			YieldDuration = PlayerPrefs.GetInt("YieldDur02");
		} else if (PlayerPrefs.HasKey("YieldDur01")==doyouhavekey) {
			YieldDuration = PlayerPrefs.GetInt("YieldDur01");
		} else {
			YieldDuration = 10;
		}				
		
		// Level table keyed by scene name. Each group of three shares enemyspeedrate and
		// NextCarRate, and each scene sets MakeCarRate, the trip distance the finish needs, and
		// the crane period. A saved stars key selects the stars-only overlay. Without one, the
		// first two scenes of each group show the unlock message, while the third leaves both
		// flags false. Scenes outside the table keep zero defaults.
		if (Application.loadedLevelName=="Scene13"||Application.loadedLevelName=="Scene14"||Application.loadedLevelName=="Scene15") {
			enemyspeedrate = 2;
			NextCarRate = 5;
			if (Application.loadedLevelName=="Scene13") {
				MakeCarRate = 13;
				tripdistance = 300;
				CranesHowOften = 4;
				if (PlayerPrefs.HasKey("NevadaLevel1Stars")!=doyouhavekey) {
				
				ShowUnlockLevelMessage = true;
				
				} else {
				
				ShowStarsOnly = true;
				
				}
				
			} else if (Application.loadedLevelName=="Scene14") {
				
				MakeCarRate = 14;
				tripdistance = 500;
				CranesHowOften = 3;
				if (PlayerPrefs.HasKey("NevadaLevel2Stars")!=doyouhavekey) {
				
				ShowUnlockLevelMessage = true;
				
				} else {
				
				ShowStarsOnly = true;
				
				}
			} else if (Application.loadedLevelName=="Scene15") {
				
				MakeCarRate = 15;
				tripdistance = 750;
				CranesHowOften = 2;
				if (PlayerPrefs.HasKey("NevadaLevel3Stars")!=doyouhavekey) {
				
				ShowUnlockLevelMessage = false;
				
				} else {
				
				ShowStarsOnly = true;
				
				}
			}
		} else if (Application.loadedLevelName=="Scene16"||Application.loadedLevelName=="Scene17"||Application.loadedLevelName=="Scene18") {
			
			enemyspeedrate = 2;
			NextCarRate = 4;
			if (Application.loadedLevelName=="Scene16") {
				MakeCarRate = 16;
				tripdistance = 850;
				CranesHowOften = 2;
				if (PlayerPrefs.HasKey("OhioLevel1Stars")!=doyouhavekey) {
				
				ShowUnlockLevelMessage = true;
				
				} else {
				
				ShowStarsOnly = true;
				
				}
			} else if (Application.loadedLevelName=="Scene17") {
				MakeCarRate = 17;
				tripdistance = 1000;	
				CranesHowOften = 2;
				if (PlayerPrefs.HasKey("OhioLevel2Stars")!=doyouhavekey) {
				
				ShowUnlockLevelMessage = true;
				
				} else {
				
				ShowStarsOnly = true;
				
				}
			} else if (Application.loadedLevelName=="Scene18") {
				MakeCarRate = 18;
				tripdistance = 1100;
				CranesHowOften = 2;
				if (PlayerPrefs.HasKey("OhioLevel3Stars")!=doyouhavekey) {
				
				ShowUnlockLevelMessage = false;
				
				} else {
				
				ShowStarsOnly = true;
				
				}
			}
		} else if (Application.loadedLevelName=="Scene19"||Application.loadedLevelName=="Scene20"||Application.loadedLevelName=="Scene21") {
			
			enemyspeedrate = 2;
			NextCarRate = 19;
			if (Application.loadedLevelName=="Scene19") {
				MakeCarRate = 16;
				tripdistance = 1250;
				CranesHowOften = 1;
				if (PlayerPrefs.HasKey("MissouriLevel1Stars")!=doyouhavekey) {
				
				ShowUnlockLevelMessage = true;
				
				} else {
				
				ShowStarsOnly = true;
				
				}
			} else if (Application.loadedLevelName=="Scene20") {
				MakeCarRate = 20;
				tripdistance = 1400;	
				CranesHowOften = 1;
				if (PlayerPrefs.HasKey("MissouriLevel2Stars")!=doyouhavekey) {
				
				ShowUnlockLevelMessage = true;
				
				} else {
				
				ShowStarsOnly = true;
				
				}
			} else if (Application.loadedLevelName=="Scene21") {
				MakeCarRate = 21;
				tripdistance = 1500;
				CranesHowOften = 1;
				if (PlayerPrefs.HasKey("MissouriLevel3Stars")!=doyouhavekey) {
				
				ShowUnlockLevelMessage = false;
				
				} else {
				
				ShowStarsOnly = true;
				
				}
			}
		}
		
		
		// leftposition is +2.1 and rightposition is -2.1; the helicopter starts by targeting the
		// Right lane.
		leftposition = 2.1f;
		rightposition = -2.1f;
		LeftOrRight = "Right";
		YieldGUI.enabled = false;
		InvisibleGUI.enabled = false;
		finishlinestats.enabled = false;
		carsdestroyed.enabled = false;
		cashearned.enabled = false;
		totaltime.enabled = false;
		bonus.enabled = false;
		// MyHeli picks the model. Model 0 keeps the built-in Heli01 and spins its rotor animation.
		// Models 1 to 6 destroy Heli01, mount the matching prefab, and raise speed by 10 per step,
		// from 110 to 160 along -z, with lane speed rising by 0.01 per step. Values outside 0 to 6
		// match no branch, so no velocity is set.
		if (PlayerPrefs.HasKey("MyHeli")==doyouhavekey) {
			mycars = PlayerPrefs.GetInt("MyHeli");
		} else {
			mycars = 0;
		}	
		if (mycars==0) {
			print ("Just the normal Heli loaded");
			GunRate = 0.7f;
			// Initial velocity is set only here; afterwards only the chase boost in Update changes
			// it, by ±5.
			GetComponent<Rigidbody>().velocity = new Vector3 (0, 0, -100);
			helianimation.wrapMode = WrapMode.Loop;
			helianimation["HeliProp"].speed = 5;
			helianimation.Play("HeliProp");
			changelanespeed = 0.2f;
		} else if (mycars==1) {
			Destroy(Heli01);
			clone = (GameObject)Instantiate(Heli02, HeliMount02.position, HeliMount02.rotation);
			clone.transform.parent = myTransform;
			GunRate = 0.7f;
			GetComponent<Rigidbody>().velocity = new Vector3 (0, 0, -110);
			
			// NextCar draws chatter indices 1 to 8 only, so these two clips never play as chatter.
			GetComponent<AudioSource>().clip = policechatter[9];
			carskid = policechatter[10];
			changelanespeed = 0.21f;
		} else if (mycars==2) {
			Destroy(Heli01);
			
			clone = (GameObject)Instantiate(Heli03, HeliMount03.position, HeliMount03.rotation);
			clone.transform.parent = myTransform;
			GunRate = 0.6f;
			GetComponent<Rigidbody>().velocity = new Vector3 (0, 0, -120);
			GetComponent<AudioSource>().clip = policechatter[9];
			carskid = policechatter[10];
			changelanespeed = 0.22f;
		} else if (mycars==3) {
			Destroy(Heli01);
			
			clone = (GameObject)Instantiate(Heli04, HeliMount04.position, HeliMount04.rotation);
			clone.transform.parent = myTransform;
			GunRate = 0.5f;
			GetComponent<Rigidbody>().velocity = new Vector3 (0, 0, -130);
			GetComponent<AudioSource>().clip = policechatter[9];
			carskid = policechatter[10];
			changelanespeed = 0.23f;
		} else if (mycars==4) {
			Destroy(Heli01);
			
			clone = (GameObject)Instantiate(Heli05, HeliMount05.position, HeliMount05.rotation);
			clone.transform.parent = myTransform;
			GunRate = 0.4f;
			GetComponent<Rigidbody>().velocity = new Vector3 (0, 0, -140);
			GetComponent<AudioSource>().clip = policechatter[9];
			carskid = policechatter[10];
			changelanespeed = 0.24f;
		} else if (mycars==5) {
			Destroy(Heli01);
			
			clone = (GameObject)Instantiate(Heli06, HeliMount06.position, HeliMount06.rotation);
			clone.transform.parent = myTransform;
			GunRate = 0.9f;
			GetComponent<Rigidbody>().velocity = new Vector3 (0, 0, -150);
			GetComponent<AudioSource>().clip = policechatter[9];
			carskid = policechatter[10];
			changelanespeed = 0.25f;
		} else if (mycars==6) {
			Destroy(Heli01);
			
			clone = (GameObject)Instantiate(Heli07, HeliMount07.position, HeliMount07.rotation);
			clone.transform.parent = myTransform;
			GunRate = 0.7f;
			GetComponent<Rigidbody>().velocity = new Vector3 (0, 0, -160);
			GetComponent<AudioSource>().clip = policechatter[9];
			carskid = policechatter[10];
			changelanespeed = 0.26f;
		}
		GetComponent<AudioSource>().Play();
		
	// Loads the saved balance, or writes 0 so the key exists for later reads.
	if (PlayerPrefs.HasKey("MyCash")==doyouhavekey) {
			Cash = PlayerPrefs.GetInt("MyCash");
		} else {
			Cash = 0;
			PlayerPrefs.SetInt("MyCash",Cash);
		}	
		
		carsleft = 0;
		
		// Counts the cars present at load; cars spawned later do not change this denominator,
		// which WinGame uses.
		cars = GameObject.FindGameObjectsWithTag("Cars").Length;
		
		lastPosition = myTransform.position;
		
		groundDustEffect.GetComponent<ParticleEmitter>().emit = false;
			// Only the y component of the center of mass is replaced with cogY; x and z keep the
			// rigidbody's current values.
			float tempVar = this.cogY;
		Vector3 tempVar2 = GetComponent<Rigidbody>().centerOfMass;
		tempVar2.y = tempVar;
		Vector3 tempVar3 = tempVar2;
		GetComponent<Rigidbody>().centerOfMass = tempVar3;
		
		// On a first run, the tutorial overlay appears with time and audio frozen, and FirstTime
		// is saved at once so the next load skips it.
		if (PlayerPrefs.HasKey("FirstTime")!=doyouhavekey) {
			FirstTime = true;
			firsttime.enabled = true;
			Time.timeScale = 0;
			AudioListener.pause = true;
			PlayerPrefs.SetString("FirstTime","True");
			GetComponent<AudioSource>().Stop();
		} else {
			FirstTime = false;
			firsttime.enabled = false;
		}
		
				// NextCar's waits use scaled time, so while the overlay holds timeScale at 0, the
				// first chase does not begin.
				StartCoroutine(NextCar());

	}
	
	/// <summary>
	/// Each frame it syncs the turbo renderers and chase boost with chasing, blinks the siren,
	/// refreshes cash and applies yield. If input is enabled, it also updates the clock, speed and
	/// trip HUD and handles touches. After a crash it pins x to the last lane.
	/// </summary>
	public void Update () {
	var yesthats = true;
	// Velocity.z is negative, so subtracting 5 speeds the helicopter up: -120 becomes -125, and
	// ending the chase adds it back to -120. turbo1.enabled doubles as the record of which state
	// was last applied.
	if (chasing && turbo1.enabled==false && !smashed) {
			turbo1.enabled = true;
			turbo2.enabled = true;
			if (addpush) {
			float value = (GetComponent<Rigidbody>().velocity.z - 5);
			Vector3 tempVar = GetComponent<Rigidbody>().velocity;
		tempVar.z = value;
		Vector3 tempVar2 = tempVar;
		GetComponent<Rigidbody>().velocity = tempVar2;
		addpush = false;
			}
		} else if (chasing==false && turbo1.enabled==yesthats && !smashed) {
			turbo1.enabled = false;
			turbo2.enabled = false;
			addpush = true;
			float value = (GetComponent<Rigidbody>().velocity.z + 5);
			Vector3 tempVar = GetComponent<Rigidbody>().velocity;
		tempVar.z = value;
		Vector3 tempVar2 = tempVar;
		GetComponent<Rigidbody>().velocity = tempVar2;
		}
		// The siren toggles at most once per fireRate2; when no chase is active and either light
		// is still on, both are switched off.
		if (Time.time > nextFire2 && chasing) {
			nextFire2 = Time.time + fireRate2;
			if (sirencolor == "Blue") {
				
				bluelight.SetActiveRecursively(true);
				redlight.SetActiveRecursively(false);
				sirencolor = "Red";
			} else {
				bluelight.SetActiveRecursively(false);
				redlight.SetActiveRecursively(true);
				sirencolor = "Blue";
			}
		} else if (chasing==false && bluelight.active || chasing==false && redlight.active) {
			bluelight.SetActiveRecursively(false);
			redlight.SetActiveRecursively(false);
		}
		
		CashGUI.text = "$" + Cash;
		
		// The ray starts at the helicopter's x and z at ground level (y=0) and runs 100 units
		// along -z. Only the first hit is tested, and only Cars or Buses receive GiveWay.
		if (YieldForMe) {
			myypos = myTransform.position;
			myypos.y = 0;
			if (Physics.Raycast(myypos,-Vector3.forward, out hit, 100)) {
				if (hit.collider.gameObject.tag == "Cars" || hit.collider.gameObject.tag == "Buses") {
					hit.collider.gameObject.SendMessage("GiveWay",SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
		if (queryUserInput) {
			// seconds is elapsed time minus the minutes already counted, and reaching 60 bumps
			// minutes; secondsconverted is elapsed time modulo 60. At 125 s elapsed with minutes
			// at 2, both give 5 and the label reads 2:5, without zero padding.
			seconds = (int)(Time.time-curseconds - (60 * minutes));
			secondsconverted = (int)((Time.time - curseconds) % 60); 
			if (seconds>=60) {
				minutes++;
			}
			if (minutes>=60) {
				minutes=0;
				hours++;
			}
			
			curtime.text = "" + minutes + ":" + secondsconverted;
			
			// Velocity magnitude is multiplied by 2.237, so at 100 units per second the label
			// shows 223/kmh.
			myspeed = (int)(GetComponent<Rigidbody>().velocity.magnitude*2.237f);
			
			myspeedgui.text = "" + myspeed + "/kmh";
			
			// Distance adds the straight-line move of each frame, and trip rounds distance/100 to
			// one decimal. For 1234 units: 12.34 times 10 is 123.4, rounded to 123, so the label
			// reads 12.3km.
			distanceTravelled += (myTransform.position - lastPosition).magnitude;
			lastPosition = myTransform.position;
			
			 	trip = Mathf.Round(distanceTravelled /100*10)/10;
			   
			    carsleftgui.text = "" + trip + "km";
			
				// While flying, accelerationfire bursts at most once every fireRate1 seconds.
				if (flying && Time.time > nextFire1) {
				nextFire1 = Time.time + fireRate1;
				accelerationfire.Emit();
			}
			
		// Every touch in the Began or Moved phase is checked against the buttons in priority
		// order, and the first match wins. A finger held in the Moved phase repeats the hit each
		// frame, but the lane guards stop a lane button from firing twice.
		if(Input.touchCount > 0)
            {
			   	int count = 0;
    while (count < Input.touchCount)
    {
        Touch touch = Input.GetTouch(count);
		if((touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved)) {
				// Tapping the overlay resumes time and audio, and tells the camera to remove
				// stars; firsttimecounter ends the tutorial after three dismissals.
				if (firsttime.HitTest(touch.position) && firsttime.enabled) {
					GetComponent<AudioSource>().Play();
					Time.timeScale = 1;
					AudioListener.pause = false;
					firsttime.enabled = false;
					GetComponent<AudioSource>().PlayOneShot(click);
					firsttimecounter = firsttimecounter + 1;
					if (firsttimecounter>=3) {
						FirstTime = false;
					}
					camera1.SendMessage("RemoveStars", SendMessageOptions.DontRequireReceiver);
				} else if (turboarea.HitTest(touch.position) && LeftOrRight=="Left") {
				   	skidding = true;
					
			
				    accelerationfire.Emit();
			
				   	GetComponent<AudioSource>().pitch = 1f;
				   	GetComponent<AudioSource>().volume = 1f;
				    GetComponent<AudioSource>().PlayOneShot(accelerationexplode);
					LeftOrRight = "Right";
					StartCoroutine(ChangePosition());
				   } else if (handbreak.HitTest(touch.position) && LeftOrRight == "Right") {
				   	skidding = true;
				    accelerationfire.Emit();
				   	GetComponent<AudioSource>().pitch = 1f;
				   	GetComponent<AudioSource>().volume = 1f;
				    GetComponent<AudioSource>().PlayOneShot(accelerationexplode);
					LeftOrRight = "Left";
					StartCoroutine(ChangePosition());
				   } else if (menu.HitTest(touch.position)==true) {
				   GetComponent<AudioSource>().Stop();
				   	GetComponent<AudioSource>().PlayOneShot(click);
					AudioListener.pause = true;
				   } else if (restart.HitTest(touch.position)==true) {
				   	GetComponent<AudioSource>().Stop();
				   	GetComponent<AudioSource>().PlayOneShot(click);
					StartCoroutine(loadrestart());
				} 
		}
        count++;
			   }
            }
		}
		
		
		
		// After the crash the rigidbody falls with X frozen, and x is snapped to the current lane
		// every frame.
		if (smashed) {
			
			 if (LeftOrRight=="Right") {
				
					var tempVar = -2.1f;
					Vector3 tempVar2 = myTransform.position;
					tempVar2.x = tempVar;
					Vector3 tempVar3 = tempVar2;
					myTransform.position = tempVar3;
				} else {
				var tempVar = 2.1f;
					Vector3 tempVar2 = myTransform.position;
					tempVar2.x = tempVar;
					Vector3 tempVar3 = tempVar2;
					myTransform.position = tempVar3;
				}
	   
	   	}
	}
	
	
	/// <summary>
	/// Aims the guns at the chased car and slides the helicopter toward its lane target at the
	/// fixed physics step.
	/// </summary>
	public void FixedUpdate () {
		if (chasing && CurCarChoosen != null) {
			float distance = Vector3.Distance(CurCarChoosen.transform.position, myTransform.position);
			// Rocket models 5 and 6 engage within 250 units and aim 5 units past the car along -z;
			// other models engage only within 180 and aim 3 past it. For other models between 180
			// and 250, neither branch runs and the guns keep their last state. The aim point uses
			// the helicopter's own lane x (±2.0), 2 units above the car.
			if (distance<250) {
			if (mycars==5||mycars==6) {
				if (!StartShooting) {
					StartShooting = true;
					Guns[0].SendMessage("StartShootingRocket",GunRate,SendMessageOptions.DontRequireReceiver);
					Guns[1].SendMessage("StartShootingRocket",GunRate,SendMessageOptions.DontRequireReceiver);
				}
			carfuturepos = CurCarChoosen.transform.position;
			carfuturepos.z = carfuturepos.z-5;
			carfuturepos.y = carfuturepos.y + 2;
			if (LeftOrRight=="Left") {
				carfuturepos.x = 2.0f;
			} else {
				carfuturepos.x = -2.0f;
			}
			Guns[0].transform.LookAt(carfuturepos);
			Guns[1].transform.LookAt(carfuturepos);
			} else if (distance<180) {
				if (!StartShooting) {
					StartShooting = true;
					Guns[0].SendMessage("StartShooting",GunRate,SendMessageOptions.DontRequireReceiver);
					Guns[1].SendMessage("StartShooting",GunRate,SendMessageOptions.DontRequireReceiver);
				}
			carfuturepos = CurCarChoosen.transform.position;
			carfuturepos.z = carfuturepos.z-3;
			carfuturepos.y = carfuturepos.y + 2;
			if (LeftOrRight=="Left") {
				carfuturepos.x = 2.0f;
			} else {
				carfuturepos.x = -2.0f;
			}
			Guns[0].transform.LookAt(carfuturepos);
			Guns[1].transform.LookAt(carfuturepos);
			}
			} else {
				if (StartShooting) {
					StartShooting = false;
					Guns[0].SendMessage("StopShooting",SendMessageOptions.DontRequireReceiver);
					Guns[1].SendMessage("StopShooting",SendMessageOptions.DontRequireReceiver);
				}
			}
			
		
		}
		// Each fixed step covers changelanespeed of the remaining gap. At 0.2, moving from x=2.1
		// toward -2.1, the first step lands at 1.26 and the next at 0.588, approaching -2.1
		// geometrically.
		if (LeftOrRight=="Right") {
				if (myTransform.position.x>-2.1f) {
			float tempVar = Mathf.Lerp(myTransform.position.x, rightposition, changelanespeed);
			Vector3 tempVar2 = myTransform.position;
			tempVar2.x = tempVar;
			Vector3 tempVar3 = tempVar2;
			myTransform.position = tempVar3;
				}
			} else if (LeftOrRight=="Left") {
				if (myTransform.position.x<2.1f) {
			float tempVar4 = Mathf.Lerp(myTransform.position.x, leftposition, changelanespeed);
			Vector3 tempVar5 = myTransform.position;
			tempVar5.x = tempVar4;
			Vector3 tempVar6 = tempVar5;
			myTransform.position = tempVar6;
				}
			}
			
			// The clamp keeps x inside [-2.1, 2.1] whatever overshoot physics or the lerp
			// produced.
			if (myTransform.position.x<-2.1f) {
				var myvalue = -2.1f;
				Vector3 tempVar = myTransform.position;
					tempVar.x = myvalue;
					Vector3 tempVar2 = tempVar;
					myTransform.position = tempVar2;
			} else if (myTransform.position.x>2.1f) {
			var myvalue = 2.1f;
				Vector3 tempVar = myTransform.position;
					tempVar.x = myvalue;
					Vector3 tempVar2 = tempVar;
					myTransform.position = tempVar2;
			}
	}
	
	/// <summary>
	/// Returns the current helicopter position.
	/// </summary>
	public Vector3 Target() {return myTransform.position;}
	
	
	/// <summary>
	/// Lane change effects: ground dust at once, the skid clip after 0.3 s, and skidding cleared
	/// 0.5 s after the start.
	/// </summary>
	public IEnumerator ChangePosition () {
		groundDustEffect.GetComponent<ParticleEmitter>().Emit();
		yield return new WaitForSeconds(0.3f);
		GetComponent<AudioSource>().pitch = 1f;
	   	GetComponent<AudioSource>().volume = 1f;
	    GetComponent<AudioSource>().PlayOneShot(carskid);
		yield return new WaitForSeconds(0.2f);
		skidding = false;
	}
	
	public void endrace () {
	}
	
	/// <summary>
	/// Chase cycle: it waits a random number of whole seconds, then cuts engine and camera audio
	/// for a random radio chatter clip. It waits 4 more seconds, resumes audio, and marks the
	/// farthest car as the target. With the NextCarRate values Start assigns (4, 5 or 19), the last
	/// branch runs, and Random.Range(8,12) gives 8 to 11 seconds.
	/// </summary>
	public IEnumerator NextCar () {
		chatter = true;
		if (NextCarRate==1) {
			yield return new WaitForSeconds((int)(Random.Range(15,20)));
			whichchatter = (int)(Random.Range(1,9));
							GetComponent<AudioSource>().Stop();
		camera1.GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().volume = 1f;
		GetComponent<AudioSource>().pitch = 1f;
			GetComponent<AudioSource>().PlayOneShot(policechatter[whichchatter]);
			
		} else if (NextCarRate==2) {
			yield return new WaitForSeconds((int)(Random.Range(12,17)));
			whichchatter = (int)(Random.Range(1,9));
				GetComponent<AudioSource>().Stop();
		camera1.GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().volume = 1f;
		GetComponent<AudioSource>().pitch = 1f;
			GetComponent<AudioSource>().PlayOneShot(policechatter[whichchatter]);
			
		} else if (NextCarRate==3) {
			yield return new WaitForSeconds((int)(Random.Range(10,15)));
			whichchatter = (int)(Random.Range(1,9));
				GetComponent<AudioSource>().Stop();
		camera1.GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().volume = 1f;
		GetComponent<AudioSource>().pitch = 1f;
			GetComponent<AudioSource>().PlayOneShot(policechatter[whichchatter]);
			
		} else {
			yield return new WaitForSeconds((int)(Random.Range(8,12)));
			whichchatter = (int)(Random.Range(1,9));
				GetComponent<AudioSource>().Stop();
		camera1.GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().volume = 1f;
		GetComponent<AudioSource>().pitch = 1f;
			GetComponent<AudioSource>().PlayOneShot(policechatter[whichchatter]);
			
		}
		yield return new WaitForSeconds(4);
		camera1.SendMessage("AdjustSmoothTime",SendMessageOptions.DontRequireReceiver);
		// In the tutorial this freezes time with overlay 12 just before the first chase; the Play
		// calls below run while AudioListener is paused, so nothing is heard until the overlay is
		// tapped.
		if (FirstTime) {
			firsttime.texture = MyMaterial[12];
			firsttime.enabled = true;
			Time.timeScale = 0;
			AudioListener.pause = true;
			GetComponent<AudioSource>().Stop();
		}
		GetComponent<AudioSource>().Play();
		camera1.GetComponent<AudioSource>().Play();
		chatter = false;
		// If no car qualifies or the helicopter has crashed, no chase starts and chasing stays
		// false.
		CurCarChoosen = FindFarthestCar();
		if (CurCarChoosen != null && !smashed) {
			sirensnd.GetComponent<AudioSource>().Play();
			nextcar = whichcar;
			CurCarChoosen.SendMessage("Choosen", SendMessageOptions.DontRequireReceiver);
			chasing = true;
		}
	}
	
	/// <summary>
	/// Handles a car that escaped. If it is the chased target, the chase is lost and Detonate ends
	/// the run. Any other escape, including one outside a chase, spawns a replacement Car behind
	/// the farthest vehicle.
	/// </summary>
	public void GotAway (GameObject gotawaycar) {
		if (chasing) {
			// CurCarChoosen is non-null here, because NextCar sets chasing only after a non-null
			// pick.
			if (gotawaycar.gameObject == CurCarChoosen.gameObject) {
				chasing = false;
				StartCoroutine(Detonate());
			} else {
					// Spawn gap: MakeCarRate 1 to 11 pick narrowing ranges, from 80–85 down to
					// 52–57. Anything higher, including the 13 to 21 set in Start, uses 50–55.
					// With the farthest vehicle at z=-600, the new car lands between -655 and
					// -650.
					CarPos = FindFarthest().transform.position;
					if (MakeCarRate==1) {
								CarPos.z = CarPos.z-Random.Range(80f,85f);
							} else if (MakeCarRate==2) {
								CarPos.z = CarPos.z-Random.Range(75f,80f);
							} else if (MakeCarRate==3) {
								CarPos.z = CarPos.z-Random.Range(70f,75f);
							} else if (MakeCarRate==4) {
								CarPos.z = CarPos.z-Random.Range(66f,71f);
							} else if (MakeCarRate==5) {
								CarPos.z = CarPos.z-Random.Range(64f,69f);
							} else if (MakeCarRate==6) {
								CarPos.z = CarPos.z-Random.Range(62f,67f);
							} else if (MakeCarRate==7) {
								CarPos.z = CarPos.z-Random.Range(60f,65f);
							} else if (MakeCarRate==8) {
								CarPos.z = CarPos.z-Random.Range(58f,63f);
							} else if (MakeCarRate==9) {
								CarPos.z = CarPos.z-Random.Range(56f,61f);
							} else if (MakeCarRate==10) {
								CarPos.z = CarPos.z-Random.Range(54f,59f);
							} else if (MakeCarRate==11) {
								CarPos.z = CarPos.z-Random.Range(52f,57f);
							} else  {
								CarPos.z = CarPos.z-Random.Range(50f,55f);
							}
					// The integer range gives 0 to 9: values 0 to 4 place the car at x=-2.1 and 5
					// to 9 at x=+2.1, an even split.
					randx =  UnityEngine.Random.Range(0,10);
					
					if (randx<5) {
						CarPos.x = -2.1f;
			Instantiate(this.Car, CarPos, this.Car.transform.rotation);
					} else {
						CarPos.x = 2.1f;
			Instantiate(this.Car, CarPos, this.Car.transform.rotation);
					}
			}
		} else {
					// Outside a chase, every escape gets a replacement Car with the same gap and
					// lane rules.
					CarPos = FindFarthest().transform.position;
					if (MakeCarRate==1) {
								CarPos.z = CarPos.z-Random.Range(80f,85f);
							} else if (MakeCarRate==2) {
								CarPos.z = CarPos.z-Random.Range(75f,80f);
							} else if (MakeCarRate==3) {
								CarPos.z = CarPos.z-Random.Range(70f,75f);
							} else if (MakeCarRate==4) {
								CarPos.z = CarPos.z-Random.Range(66f,71f);
							} else if (MakeCarRate==5) {
								CarPos.z = CarPos.z-Random.Range(64f,69f);
							} else if (MakeCarRate==6) {
								CarPos.z = CarPos.z-Random.Range(62f,67f);
							} else if (MakeCarRate==7) {
								CarPos.z = CarPos.z-Random.Range(60f,65f);
							} else if (MakeCarRate==8) {
								CarPos.z = CarPos.z-Random.Range(58f,63f);
							} else if (MakeCarRate==9) {
								CarPos.z = CarPos.z-Random.Range(56f,61f);
							} else if (MakeCarRate==10) {
								CarPos.z = CarPos.z-Random.Range(54f,59f);
							} else if (MakeCarRate==11) {
								CarPos.z = CarPos.z-Random.Range(52f,57f);
							} else  {
								CarPos.z = CarPos.z-Random.Range(50f,55f);
							}
					randx =  UnityEngine.Random.Range(0,10);
					
					if (randx<5) {
						CarPos.x = -2.1f;
			Instantiate(this.Car, CarPos, this.Car.transform.rotation);
					} else {
						CarPos.x = 2.1f;
			Instantiate(this.Car, CarPos, this.Car.transform.rotation);
					}
		}
	}
	
	/// <summary>
	/// Spawns a Bus with the same gap and lane rules as a car; FindFarthest must return an object,
	/// so at least one Cars or Buses object has to exist.
	/// </summary>
	public void MakeNewBus () {
					CarPos = FindFarthest().transform.position;
					
					if (MakeCarRate==1) {
								CarPos.z = CarPos.z-Random.Range(80f,85f);
							} else if (MakeCarRate==2) {
								CarPos.z = CarPos.z-Random.Range(75f,80f);
							} else if (MakeCarRate==3) {
								CarPos.z = CarPos.z-Random.Range(70f,75f);
							} else if (MakeCarRate==4) {
								CarPos.z = CarPos.z-Random.Range(66f,71f);
							} else if (MakeCarRate==5) {
								CarPos.z = CarPos.z-Random.Range(64f,69f);
							} else if (MakeCarRate==6) {
								CarPos.z = CarPos.z-Random.Range(62f,67f);
							} else if (MakeCarRate==7) {
								CarPos.z = CarPos.z-Random.Range(60f,65f);
							} else if (MakeCarRate==8) {
								CarPos.z = CarPos.z-Random.Range(58f,63f);
							} else if (MakeCarRate==9) {
								CarPos.z = CarPos.z-Random.Range(56f,61f);
							} else if (MakeCarRate==10) {
								CarPos.z = CarPos.z-Random.Range(54f,59f);
							} else if (MakeCarRate==11) {
								CarPos.z = CarPos.z-Random.Range(52f,57f);
							} else  {
								CarPos.z = CarPos.z-Random.Range(50f,55f);
							}
					randx =  UnityEngine.Random.Range(0,10);
					
					if (randx<5) {
						CarPos.x = -2.1f;
			Instantiate(this.Bus, CarPos, this.Bus.transform.rotation);
					} else {
						CarPos.x = 2.1f;
			Instantiate(this.Bus, CarPos, this.Bus.transform.rotation);
					}
	}
	
	/// <summary>
	/// Same gap rules as a car, but trucks spawn at x=±2.5 rather than ±2.1.
	/// </summary>
	public void MakeNewTruck () {
					CarPos =  FindFarthest().transform.position;
					
					if (MakeCarRate==1) {
								CarPos.z = CarPos.z-Random.Range(80f,85f);
							} else if (MakeCarRate==2) {
								CarPos.z = CarPos.z-Random.Range(75f,80f);
							} else if (MakeCarRate==3) {
								CarPos.z = CarPos.z-Random.Range(70f,75f);
							} else if (MakeCarRate==4) {
								CarPos.z = CarPos.z-Random.Range(66f,71f);
							} else if (MakeCarRate==5) {
								CarPos.z = CarPos.z-Random.Range(64f,69f);
							} else if (MakeCarRate==6) {
								CarPos.z = CarPos.z-Random.Range(62f,67f);
							} else if (MakeCarRate==7) {
								CarPos.z = CarPos.z-Random.Range(60f,65f);
							} else if (MakeCarRate==8) {
								CarPos.z = CarPos.z-Random.Range(58f,63f);
							} else if (MakeCarRate==9) {
								CarPos.z = CarPos.z-Random.Range(56f,61f);
							} else if (MakeCarRate==10) {
								CarPos.z = CarPos.z-Random.Range(54f,59f);
							} else if (MakeCarRate==11) {
								CarPos.z = CarPos.z-Random.Range(52f,57f);
							} else  {
								CarPos.z = CarPos.z-Random.Range(50f,55f);
							}
				
					randx =  UnityEngine.Random.Range(0,10);
					
					if (randx<5) {
						CarPos.x = -2.5f;						Instantiate(this.Truck, CarPos, this.Truck.transform.rotation);
					} else {
						CarPos.x = 2.5f;						Instantiate(this.Truck, CarPos, this.Truck.transform.rotation);
					}
	}
	
	/// <summary>
	/// Ends the current chase and stops the siren and guns. It places the finish fireworks once,
	/// when the trip passes the level distance, then spawns a replacement Car.
	/// </summary>
	public void MakeNew () {
		chasing = false;
		sirensnd.GetComponent<AudioSource>().Stop();
		Guns[0].SendMessage("StopShooting",SendMessageOptions.DontRequireReceiver);
		Guns[1].SendMessage("StopShooting",SendMessageOptions.DontRequireReceiver);
		// trip is rounded to tenths and tripdistance is the per-scene target, so in Scene13 a trip
		// of 300.1 passes 300. finishlineshowed allows a single FireWorks object, placed 80 units
		// ahead along -z.
		if (trip>tripdistance) {
			
			if ((ShowUnlockLevelMessage && !finishlineshowed)||(ShowStarsOnly && !finishlineshowed)) {
				finishlinepos = myTransform.position;
				finishlinepos.z = finishlinepos.z-80;
			Instantiate(FireWorks, finishlinepos, FireWorks.transform.rotation);
			finishlineshowed = true;
			}
		} 
		FindFarthest();
					CarPos = FindFarthest().transform.position;
					
					
					if (MakeCarRate==1) {
								CarPos.z = CarPos.z-Random.Range(80f,85f);
							} else if (MakeCarRate==2) {
								CarPos.z = CarPos.z-Random.Range(75f,80f);
							} else if (MakeCarRate==3) {
								CarPos.z = CarPos.z-Random.Range(70f,75f);
							} else if (MakeCarRate==4) {
								CarPos.z = CarPos.z-Random.Range(66f,71f);
							} else if (MakeCarRate==5) {
								CarPos.z = CarPos.z-Random.Range(64f,69f);
							} else if (MakeCarRate==6) {
								CarPos.z = CarPos.z-Random.Range(62f,67f);
							} else if (MakeCarRate==7) {
								CarPos.z = CarPos.z-Random.Range(60f,65f);
							} else if (MakeCarRate==8) {
								CarPos.z = CarPos.z-Random.Range(58f,63f);
							} else if (MakeCarRate==9) {
								CarPos.z = CarPos.z-Random.Range(56f,61f);
							} else if (MakeCarRate==10) {
								CarPos.z = CarPos.z-Random.Range(54f,59f);
							} else if (MakeCarRate==11) {
								CarPos.z = CarPos.z-Random.Range(52f,57f);
							} else  {
								CarPos.z = CarPos.z-Random.Range(50f,55f);
							}
					
					randx =  UnityEngine.Random.Range(0,10);
					
					if (randx<5) {
						CarPos.x = -2.1f;
			Instantiate(this.Car, CarPos, this.Car.transform.rotation);
					} else {
						CarPos.x = 2.1f;
			Instantiate(this.Car, CarPos, this.Car.transform.rotation);
					}
	}
	
	/// <summary>
	/// Returns the tagged vehicle with the largest |z| gap to the helicopter. In Scene13 to 15 only
	/// Cars count; elsewhere the farthest Bus wins when its gap is equal or greater. A vehicle at
	/// exactly the helicopter's z is never picked, and with nothing tagged the result is null.
	/// </summary>
	public GameObject FindFarthest () {
		GameObject[] Targets = GameObject.FindGameObjectsWithTag("Cars");
		
		float maxDist = 0;
		GameObject result = null;
		
		foreach (GameObject target in Targets) {
			var dist = Mathf.Abs (target.transform.position.z - myTransform.position.z);
			if (dist > maxDist) {
				result = target;
				maxDist = dist;
			}
		}
		if (Application.loadedLevelName=="Scene13"||Application.loadedLevelName=="Scene14"||Application.loadedLevelName=="Scene15") {
			return result;
		} else {
		
		
		GameObject[] TargetstwoP = GameObject.FindGameObjectsWithTag("Buses");
		
		float maxDisttP = 0;
		GameObject resulttP = null;
		
		foreach (GameObject target in TargetstwoP) {
			var dist = Mathf.Abs (target.transform.position.z - myTransform.position.z);
			if (dist > maxDisttP) {
				resulttP = target;
				maxDisttP = dist;
			}
		}
		
		if (maxDist>maxDisttP) {
		
		return result;
		} else {
		result = resulttP;
		return result;
		}
		}
	}
	
	/// <summary>
	/// The same |z| search restricted to Cars, used to pick the chase target; it returns null when
	/// none exist or all sit at the helicopter's z.
	/// </summary>
	public GameObject FindFarthestCar () {
		GameObject[] Targets = GameObject.FindGameObjectsWithTag("Cars");
		
		float maxDist = 0;
		GameObject result = null;
		
		foreach (GameObject target in Targets) {
			var dist = Mathf.Abs (target.transform.position.z - myTransform.position.z);
			if (dist > maxDist) {
				result = target;
				maxDist = dist;
			}
		}
		return result;
	}
	
	/// <summary>
	/// Runs as a coroutine so car and bus hits can stagger effects: sparks at once, then smoke and
	/// glass 0.1 s later. Hitting a DeathCollider ends the run through Detonate. While invisible,
	/// the collider is a trigger, so these collisions do not arrive.
	/// </summary>
	public IEnumerator OnCollisionEnter(Collision collision) {
		if (collision.gameObject!=null) {
			if (collision.gameObject.tag=="DeathCollider") {
				StartCoroutine(Detonate());
			} else if (collision.gameObject.tag=="Cars")
			{
				Sparkles01.Emit();
				Sparkles02.Emit();
				yield return new WaitForSeconds(0.1f);
				collisionsmoke.Emit();
				collisionglass.Emit();
			} else if (collision.gameObject.tag=="Buses") {
				Sparkles01.Emit();
				Sparkles02.Emit();
				yield return new WaitForSeconds(0.1f);
				collisionsmoke.Emit();
				collisionglass.Emit();
		}
		}
	}
	
	/// <summary>
	/// Adds to both the persistent balance and the run total; nothing is saved until Detonate or
	/// WinGame.
	/// </summary>
	public void AddCash (int val ) {
		Cash = Cash + val;
		CashEarned = CashEarned + val;
	}
	
	/// <summary>
	/// Increments the static count used for the results screen, the bonus and the star rating.
	/// </summary>
	public void CarDamaged () {
		carsleft = carsleft + 1;
	}

		/// <summary>
		/// Sets the text on Points3D before Instantiate, so the spawned copy shows "Smashed $n" 40
		/// units ahead with the camera's rotation; then it credits n to Cash and CashEarned.
		/// </summary>
		public void HitCar(int gotpoints) {
			newpos = myTransform.position;
			newpos.z = newpos.z - 40;
			var myvalue = gotpoints;
			Points3D.text = "Smashed $" + myvalue;
			UnityEngine.Object.Instantiate(Points3D, newpos, camera1.transform.rotation);
			Cash = Cash + myvalue;
			CashEarned = CashEarned + myvalue;
		}
		
		/// <summary>
		/// Handles pickups and markers by tag; because it runs as a coroutine, the timed power-ups
		/// keep running after the pickup object is destroyed.
		/// </summary>
		public IEnumerator OnTriggerEnter( Collider other  ) {
		if (other.gameObject!=null) {
			// Credits CoinsValue, which Start read from the CashVal tiers (default 5).
			if (other.gameObject.tag=="Coin") {
				GetComponent<AudioSource>().volume = 1f;
				GetComponent<AudioSource>().pitch = 1f;
				GetComponent<AudioSource>().PlayOneShot(CoinSound);
				Cash = Cash + CoinsValue;
				CashEarned = CashEarned + CoinsValue;
				Destroy(other.gameObject);
				newpos = myTransform.position;
				newpos.z = newpos.z - 40;
				var myvalue = CoinsValue;
				Points3D.text = "Cash $" + myvalue;

				UnityEngine.Object.Instantiate(Points3D, newpos, camera1.transform.rotation);
			} else if (other.gameObject.tag=="PickUpYield") {
				GetComponent<AudioSource>().volume = 1f;
				GetComponent<AudioSource>().pitch = 1f;
				GetComponent<AudioSource>().PlayOneShot(PickUpSound);
				Destroy(other.gameObject);
				newpos = myTransform.position;
				newpos.z = newpos.z - 40;
				Points3D.text = "Yield";

				UnityEngine.Object.Instantiate(Points3D, newpos, camera1.transform.rotation);
				// Yield lasts YieldDuration seconds: the icon is steady for YieldDuration-6, then
				// twelve half-second toggles fill the last 6. With the default of 10, that is 4 s
				// steady and 6 s blinking.
				YieldForMe = true;
				YieldGUI.enabled = true;
				yield return new WaitForSeconds(YieldDuration-6);
				YieldGUI.enabled = false;
				yield return new WaitForSeconds(0.5f);
				YieldGUI.enabled = true;
				yield return new WaitForSeconds(0.5f);
				YieldGUI.enabled = false;
				yield return new WaitForSeconds(0.5f);
				YieldGUI.enabled = true;
				yield return new WaitForSeconds(0.5f);
				YieldGUI.enabled = false;
				yield return new WaitForSeconds(0.5f);
				YieldGUI.enabled = true;
				yield return new WaitForSeconds(0.5f);
				YieldGUI.enabled = false;
				yield return new WaitForSeconds(0.5f);
				YieldGUI.enabled = true;
				yield return new WaitForSeconds(0.5f);
				YieldGUI.enabled = false;
				yield return new WaitForSeconds(0.5f);
				YieldGUI.enabled = true;
				yield return new WaitForSeconds(0.5f);
				YieldGUI.enabled = false;
				yield return new WaitForSeconds(0.5f);
				YieldGUI.enabled = true;
				yield return new WaitForSeconds(0.5f);
				YieldForMe = false;
				YieldGUI.enabled = false;
			} else if (other.gameObject.tag=="PickUpInvisible") {
				GetComponent<AudioSource>().volume = 1f;
				GetComponent<AudioSource>().pitch = 1f;
				GetComponent<AudioSource>().PlayOneShot(PickUpSound);
				Destroy(other.gameObject);
				newpos = myTransform.position;
				newpos.z = newpos.z - 40;
				Points3D.text = "Invisible";

				UnityEngine.Object.Instantiate(Points3D, newpos, camera1.transform.rotation);
				clone.SendMessage("ChangeToInvisible", SendMessageOptions.DontRequireReceiver);
				InvisibleGUI.enabled = true;
				// Making the collider a trigger lets the helicopter pass through vehicles. Timing
				// matches yield, and at the end the collider and the model's look are restored.
				GetComponent<Collider>().isTrigger = true;
				yield return new WaitForSeconds(InvisibleDuration-6);
				InvisibleGUI.enabled = false;
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.enabled = true;
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.enabled = false;
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.enabled = true;
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.enabled = false;
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.enabled = true;
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.enabled = false;
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.enabled = true;
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.enabled = false;
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.enabled = true;
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.enabled = false;
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.enabled = true;
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.enabled = false;
				GetComponent<Collider>().isTrigger = false;
				clone.SendMessage("ChangeToNormal", SendMessageOptions.DontRequireReceiver);
			} else if (other.gameObject.tag=="Glass") {
			// Glass and Finish objects receive messages; reaching Finish calls WinGame at once,
			// which freezes time.
			other.gameObject.SendMessage("BreakGlass", SendMessageOptions.DontRequireReceiver);
			} else if (other.gameObject.tag=="Finish") {
				other.gameObject.SendMessage("EmitFireWorks", SendMessageOptions.DontRequireReceiver);
				WinGame();
			}
		}
	}
	
	/// <summary>
	/// Crash and results sequence, guarded by smashed so it runs once. It drops the helicopter
	/// under gravity with X frozen, halts the guns and traffic, and swaps to the burning loop. It
	/// then reveals the stats panel, destroyed count, run cash, time and bonus at half-second
	/// steps. Finally it saves Cash and disables this component.
	/// </summary>
	public IEnumerator Detonate () {
		if (!smashed) {
		smashed = true;
		GetComponent<Collider>().isTrigger = false;
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX;
		GetComponent<Rigidbody>().useGravity = true;
		camera1.gameObject.SendMessage("followdown", SendMessageOptions.DontRequireReceiver);
		Guns[0].SendMessage("StopShooting",SendMessageOptions.DontRequireReceiver);
		Guns[1].SendMessage("StopShooting",SendMessageOptions.DontRequireReceiver);
		var ExistCar = GameObject.FindGameObjectsWithTag("Cars");
		int i2 = 0;
	    while (i2 < ExistCar.Length) {
	        // Sent without DontRequireReceiver, so each Cars object is expected to implement
	        // StopAll; buses get the lenient option.
	        ExistCar[i2].SendMessage("StopAll");
	        ++i2;
	    }
	    if (Application.loadedLevelName=="Scene13"||Application.loadedLevelName=="Scene14"||Application.loadedLevelName=="Scene15") {
			
		} else {
	    var ExistBus = GameObject.FindGameObjectsWithTag("Buses");
		int j = 0;
	    while (j < ExistBus.Length) {
	        ExistBus[j].SendMessage("StopAll",SendMessageOptions.DontRequireReceiver);
	        ++j;
	    }
		}
		bluelight.SetActiveRecursively(false);
		redlight.SetActiveRecursively(false);
		sirensnd.GetComponent<AudioSource>().Stop();
		turbo1.enabled = false;
			turbo2.enabled = false;
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot(carexplode);
		camera1.GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().volume = 1f;
		GetComponent<AudioSource>().pitch = 1f;
		// These waits run on scaled time, so the sequence advances only while timeScale stays
		// above 0.
		yield return new WaitForSeconds(0.5f);
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().clip = carburning;
		if (!GetComponent<AudioSource>().isPlaying) GetComponent<AudioSource>().Play();
		Vector3 firepos = myTransform.position;
		firepos.y = firepos.y + 0.847f;
		// The fire effect is held in a local named clone, so the field clone still refers to the
		// model.
		GameObject clone = (GameObject)Instantiate(carfire, firepos, myTransform.rotation);
		clone.transform.parent = myTransform;
		GetComponent<AudioSource>().PlayOneShot(FinishFireWorksSND);
		yield return new WaitForSeconds(1f);
		GetComponent<AudioSource>().PlayOneShot(scorecount);
		finishlinestats.enabled = true;
		yield return new WaitForSeconds(0.5f);
		GetComponent<AudioSource>().PlayOneShot(scorecount);
		carsdestroyed.text = "" + carsleft;
		carsdestroyed.enabled = true;
		yield return new WaitForSeconds(0.5f);
		GetComponent<AudioSource>().PlayOneShot(scorecount);
		cashearned.text = "$" + CashEarned;
		cashearned.enabled = true;
		yield return new WaitForSeconds(0.5f);
		GetComponent<AudioSource>().PlayOneShot(scorecount);
		totaltime.text = "" + minutes + ":" + secondsconverted;
		totaltime.enabled = true;
		yield return new WaitForSeconds(0.5f);
		GetComponent<AudioSource>().PlayOneShot(scorecount);
		// The bonus is carsleft times trip, rounded: 12 cars over 15.3 km gives 183.6, shown and
		// added as 184, and then Cash is saved.
		bonus.text = "$" + Mathf.RoundToInt((carsleft*trip));
		bonus.enabled = true;
		Cash = Cash+Mathf.RoundToInt((carsleft*trip));
		PlayerPrefs.SetInt("MyCash",Cash);
		if (mycars==0) {
			helianimation.Stop();
		}
		camera1.gameObject.SendMessage("rotate", SendMessageOptions.DontRequireReceiver);
		// Disabling the component stops Update and FixedUpdate; the coroutine is already at its
		// end.
		enabled = false;
		}
	}
	
	/// <summary>
	/// Picks the overlay texture, rates stars from the share of counted cars that were damaged,
	/// reports the rating to the camera, saves Cash and freezes time. The unlock texture is 15 only
	/// for a level name matching one of the listed strings, and 14 otherwise; stars-only runs use
	/// 16.
	/// </summary>
	public void WinGame () {
		endrace();
		if (ShowUnlockLevelMessage) {
			ShowUnlockLevelMessage = false;
			if (Application.loadedLevelName!="Scene03"&&Application.loadedLevelName!="Scene06"&&Application.loadedLevelName!="Scene09"&&Application.loadedLevelName!="Scene012"&&Application.loadedLevelName!="Scene015"&&Application.loadedLevelName!="Scene018"&&Application.loadedLevelName!="Scene021") {
				firsttime.texture = MyMaterial[14];
			} else {
				firsttime.texture = MyMaterial[15];
			}
		} else if (ShowStarsOnly) {
			ShowStarsOnly = false;
			firsttime.texture = MyMaterial[16];
		}
		firsttime.enabled = true;
		// The arithmetic is integer before the float store: 16 of 17 cars gives 1600/17 = 94, two
		// stars; 17 of 17 gives 100, three; 15 of 17 gives 88, one. cars must be nonzero.
		myvalue = carsleft*100/cars;
		if (myvalue==100) {
			myvalueconverted = 3;
		} else if (myvalue>=94) {
			myvalueconverted = 2;
		} else  {
			myvalueconverted = 1;
		}
		camera1.SendMessage("TotalDamage",myvalueconverted,SendMessageOptions.DontRequireReceiver);
		PlayerPrefs.SetInt("MyCash",Cash);
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// Schedules the four repeating spawners: coins, invisibility and yield first fire after one
	/// period, and cranes after 3 s. The periods are read at call time, so the values from Start
	/// apply only if Start has already run.
	/// </summary>
	public void Main () {
		InvokeRepeating("MakeCoins",CoinsHowOften,CoinsHowOften);
		InvokeRepeating("MakeInvisible",PickUpInvisibleHowOften,PickUpInvisibleHowOften);
		InvokeRepeating("MakeYield",PickUpYieldHowOften,PickUpYieldHowOften);
		InvokeRepeating("MakeCranes",3,CranesHowOften);
	}
}
