/*
 * Drives a player vehicle along a three-lane road with lanes at x = 7, 0 and -7, pushing its
 * Rigidbody along -z with a simple engine, brake and cornering model. Start reads upgrade levels
 * and cash from PlayerPrefs, sets the engine figures for CurrentCar and builds a WheelCollider
 * under each of the two wheel graphics. FixedUpdate then forces full throttle, keeps the body
 * upright and eases x toward the lane chosen by GoLeft or GoRight, while Update runs the clock,
 * speed and distance readouts and unlocks the next scene once the trip passes the scene's target.
 * Main starts repeating spawns of coins and pickups ahead of the vehicle, and trigger contacts
 * grant cash or timed magnet and invisibility effects. A fall below y = -5, a DeathCollider or a
 * car hit runs Detonate, whose smashed flag makes later calls do nothing and makes the spawners
 * cancel their timers; it shows the result panel, saves Cash and disables the component.
 */
using WheelData09 = WheelData;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;

/// <summary>
/// Unity adds an AudioSource and a Rigidbody if they are missing; the class fetches both with
/// GetComponent for sound on almost every event and for all velocity and force work.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(Rigidbody))]
public class CarMotorBike : MonoBehaviour
{
	public AudioClip carskid;
	
	public AudioClip carengine;
	
	public AudioClip crashsmall;
	
	public AudioClip crashbig;
	
	private float countup;
	
	private float countdown;
	
	private bool braking;
	
	private float fireRate = 3;
	
	private float nextFire;
	
	/// <summary>
	/// Minimum spacing in seconds between airborne acceleration-fire bursts; Update emits only once
	/// Time.time has passed nextFire1, then moves nextFire1 this far ahead.
	/// </summary>
	private float fireRate1 = 0.1f;
	
	private float nextFire1;
	
	/// <summary>
	/// Cap on the sideways acceleration HandlePhysics uses to pull velocity toward the heading; it
	/// is also the divisor in cornerSlip, which keeps cornerSlip between 0 and 1.
	/// </summary>
	public float maxCornerAccel = 10;
	
	/// <summary>
	/// Deceleration at full brake: HandlePhysics applies totalbrake × mass × this value against the
	/// flat velocity.
	/// </summary>
	public float maxBrakeAccel = 10;
	
	/// <summary>
	/// Copied into the Rigidbody centre of mass y in Start.
	/// </summary>
	public float cogY;
	
	/// <summary>
	/// For CurrentCar 1 to 15, Start replaces this and the next four values with the figures of
	/// that car's branch, so Inspector values for them are overwritten.
	/// </summary>
	public int minRPM = 700;
	
	public int maxRPM = 6000;
	
	public int maxTorque = 400;
	
	public int shiftDownRPM = 2500;
	
	public int shiftUpRPM = 5500;
	
	/// <summary>
	/// Index 0 is the negative reverse ratio and 1 to 4 are forward gears; AutomaticTransmission
	/// moves between 1 and the last index, and only HandlePhysics selects 0.
	/// </summary>
	public float[] gearRatios = new float[] {-2.66f, 2.66f, 1.78f, 1.3f, 1};
	
	/// <summary>
	/// Multiplies the gear ratio both when deriving engine RPM from wheel RPM and when turning
	/// torque into drive force.
	/// </summary>
	public float finalDriveRatio = 3.4f;
	
	/// <summary>
	/// Scales how much cornerSlip reduces steering grip: steerGrip = 1 - handlingTendency ×
	/// cornerSlip, so 0.7 with full slip leaves 0.3.
	/// </summary>
	public float handlingTendency = 0.7f;
	
	/// <summary>
	/// Front and rear wheel graphics; Start puts a WheelCollider at each one's position,
	/// UpdateWheels spins and places them, and Detonate unparents them.
	/// </summary>
	public Transform wheelFR;
	
	public Transform wheelBR;
	
	public float suspensionDistance = 0.3f;
	
	/// <summary>
	/// Spring and damper strengths copied into each wheel collider's suspensionSpring in Start.
	/// </summary>
	public int springs = 1000;
	
	public int dampers = 200;
	
	/// <summary>
	/// Used only in the torque gear factor in CalcEngine; the wheel colliders get their radius
	/// separately in Start and GoDown.
	/// </summary>
	public float wheelRadius = 0.6f;
	
	public Transform groundDustEffect;
	
	/// <summary>
	/// Update does nothing while this is false; SetEnableUserInput sets it.
	/// </summary>
	private bool queryUserInput = true;
	
	private float engineRPM;
	
	/// <summary>
	/// Yaw change per fixed step in radians, eased toward a target in HandlePhysics and applied
	/// after conversion to degrees.
	/// </summary>
	private float steerVelo;
	
	private float brake;
	
	private float handbrake;
	
	private float steer;
	
	private float motor;
	
	private float skidTime;
	
	private bool onGround;
	
	private float cornerSlip;
	
	private float driveSlip;
	
	/// <summary>
	/// Wheel speed derived from body speed in HandlePhysics and used for engine RPM and the spin of
	/// the wheel graphics.
	/// </summary>
	private float wheelRPM;
	
	/// <summary>
	/// Current index into gearRatios; 0 is reverse.
	/// </summary>
	private int gear = 1;
	
	private WheelData09[] wheels;
	
	/// <summary>
	/// Local height of the front wheel graphic at start; HandlePhysics applies the drive forces at
	/// this height along the body's up axis.
	/// </summary>
	private float wheelY;
	
	/// <summary>
	/// +1 or -1 from the sign of the flat velocity along the driving direction; it flips steering
	/// and wheel spin when rolling backwards.
	/// </summary>
	private float rev;
	
	private float slip;
	
	/// <summary>
	/// Body speed times 2.237, truncated: 10 units per second shows as 22.
	/// </summary>
	private int myspeed;
	
	public GUIText myspeedgui;
	
	private bool bought;
	
	private bool skidding;
	
	/// <summary>
	/// Clock fields: seconds counts since the last minute rollover, secondsconverted is elapsed
	/// time modulo 60, and both feed the readouts in Update and Detonate.
	/// </summary>
	private int seconds;
	
	private int secondsconverted;
	
	private int minutes;
	
	private int hours;
	
	public GUIText curtime;
	
	private int cars;
	
	/// <summary>
	/// Static, so shared by every instance; Start resets it to 0 and CarDamaged increments it.
	/// </summary>
	[System.NonSerialized]
	public static int carsleft;
	
	public GUIText mySpeedGUI;
	
	/// <summary>
	/// Sum of frame-to-frame position changes, measured in Update against lastPosition.
	/// </summary>
	private float distanceTravelled;
	
	private Vector3 lastPosition;
	
	private float steercamera;
	
	private float resetTimer;
	
	private float resetTime = 5;
	
	public AudioClip carexplode;
	
	public AudioClip carburning;
	
	public GameObject carfire;
	
	public GameObject camera1;
	
	public Renderer carbody;
	
	public Renderer carwheel01;
	
	public Renderer carwheel02;
	
	public GameObject WheelSize01;
	
	public GameObject WheelSize02;
	
	public GameObject carsparks;
	
	public AudioClip carscratch;
	
	public ParticleEmitter accelerationfire;
	
	public AudioClip accelerationexplode;
	
	[System.NonSerialized]
	public static int Cash;
	
	public ParticleEmitter Sparkles01;
	
	public ParticleEmitter Sparkles02;
	
	/// <summary>
	/// Set by UpdateWheels when a wheel is off the ground and cleared when one touches; Update
	/// emits acceleration fire while it is set.
	/// </summary>
	private bool flying;
	
	private int mycars;
	
	/// <summary>
	/// Body and wheel textures; Start and the end of invisibility use index CarColor and
	/// invisibility uses index 15, so the array needs at least 16 entries.
	/// </summary>
	public Texture[] MyMaterial;
	
	public AudioClip click;
	
	public GameObject finishlinestats;
	
	public GUIText totaldistance;
	
	public GUIText cashearned;
	
	public GUIText totaltime;
	
	public GUIText bonus;
	
	/// <summary>
	/// Cash gained in this run only, shown by Detonate.
	/// </summary>
	private int CashEarned;
	
	public AudioClip FinishFireWorksSND;
	
	public AudioClip scorecount;
	
	/// <summary>
	/// Time.time when the run clock started; WaitForASecond resets it, and OnCollisionEnter
	/// measures its 5-second grace period from it.
	/// </summary>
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
	/// Lane state, "Left", "Middle" or "Right"; FixedUpdate eases x toward 7, 0 or -7 for them.
	/// </summary>
	private string LeftOrRight;
	
	private int randx;
	
	/// <summary>
	/// Set by Detonate; it blocks the input methods, the spawners and a repeat detonation.
	/// </summary>
	private bool smashed;
	
	public Renderer turbo1;
	
	public Renderer turbo2;
	
	private bool addpush = true;
	
	/// <summary>
	/// Target x for "Left" and "Right", set in Start to 7 and -7.
	/// </summary>
	private float leftposition;
	
	private float rightposition;
	
	/// <summary>
	/// Distance in hundreds of units rounded to one decimal: 1234 units gives 12.3; compared with
	/// tripdistance and shown with "km".
	/// </summary>
	private float trip;
	
	public GameObject FireWorks;
	
	public GameObject Coins;
	
	/// <summary>
	/// Seconds between coin rows, magnet pickups and invisibility pickups; Start overrides all
	/// three from PlayerPrefs and Main passes them to InvokeRepeating.
	/// </summary>
	public float CoinsHowOften = 15;
	
	public GameObject PickUpMagnitize;
	
	public float PickUpMagnitizeHowOften = 40;
	
	public GameObject PickUpInvisible;
	
	public float PickUpInvisibleHowOften = 70;
	
	private int CoinsSideCount;
	
	private Vector3 CoinsPos;
	
	private Vector3 newpos;
	
	public AudioClip[] policechatter;
	
	private int whichchatter;
	
	private bool chatter;
	
	/// <summary>
	/// Cached transform, assigned in Awake before any other method reads it.
	/// </summary>
	private Transform myTransform;
	
	public AudioClip PickUpSound;
	
	/// <summary>
	/// While set, MakeCoins spawns CoinMagnite instead of Coins.
	/// </summary>
	private bool MagnitizeMe;
	
	/// <summary>
	/// Total seconds of the magnet effect: the steady phase lasts YieldDuration - 6, and twelve
	/// half-second blinks fill the last 6 seconds.
	/// </summary>
	public int YieldDuration;
	
	private RaycastHit hit;
	
	private Vector3 myypos;
	
	public GameObject YieldGUI;
	
	public GameObject InvisibleGUI;
	
	/// <summary>
	/// Same split for invisibility: InvisibleDuration - 6 seconds steady, then 6 seconds of
	/// blinking.
	/// </summary>
	public int InvisibleDuration;
	
	public Shader shader1;
	
	public Shader shader2;
	
	private bool MadeFinishLine;
	
	/// <summary>
	/// Cash added per coin picked up.
	/// </summary>
	public int CoinsValue;
	
	/// <summary>
	/// Trip value that must be exceeded to unlock the next scene; Start sets it per scene and
	/// leaves it at 0 for other scene names.
	/// </summary>
	private int tripdistance;
	
	private bool ShowUnlockLevelMessage;
	
	public ParticleEmitter collisionsmoke;
	
	public ParticleEmitter collisionglass;
	
	private bool ShowStarsOnly;
	
	private bool finishlineshowed;
	
	/// <summary>
	/// Lerp factor per fixed step for lane changes; from x = 0 toward 7 at 0.21 the bike reaches
	/// 1.47, then about 2.63, closing 21% of the remaining gap each step.
	/// </summary>
	private float changelanespeed;
	
	public GameObject[] AllCars;
	
	public GameObject CurCar2;
	
	private GameObject clone;
	
	/// <summary>
	/// False for the first second; FixedUpdate zeroes velocity until WaitForASecond sets it.
	/// </summary>
	private bool CarIsReady;
	
	/// <summary>
	/// Texture index into MyMaterial; Awake sets it to CurrentCar - 1.
	/// </summary>
	private int CarColor;
	
	private string WhichCar;
	
	private GameObject wheel00;
	
	/// <summary>
	/// Chooses the engine table in Start and whether Start looks up wheels and body by tag; Awake
	/// sets it to 1.
	/// </summary>
	private int CurrentCar;
	
	private Vector3 curpos;
	
	private Material[] myMaterials;
	
	/// <summary>
	/// GoUp sets goup and a deadline half a second ahead; FixedUpdate lifts the body until
	/// gouptimer passes and then clears goup.
	/// </summary>
	private bool goup;
	
	private float gouptimer;
	
	public CapsuleCollider mycollider;
	
	public GameObject unlocknextmission;
	
	/// <summary>
	/// True means the unlock is still pending: Start sets it when the next scene's key is absent,
	/// and Update clears it when it starts ShowUnlockMessage.
	/// </summary>
	private bool ShowedUnlockMessage;
	
	public Animation CoinAnim;
	
	public GUIText CoinsGUI;
	
	public GameObject CoinMagnite;
	
	private int randpos;
	
	/// <summary>
	/// Set during invisibility; OnCollisionEnter ignores car hits while it is true.
	/// </summary>
	private bool CurrentlyInvisible;
	
	/// <summary>
	/// Receives "GameEnded" from Detonate, as does Police.
	/// </summary>
	public GameObject RoadController;
	
	public string[] buttons;
	
	public GameObject Police;
	
	public Animation myAnimation;
	
	/// <summary>
	/// Spawns a row of coins ahead along -z in one lane, or CoinMagnite objects while the magnet is
	/// active. Once smashed, it cancels the timers instead.
	/// </summary>
	public virtual void MakeCoins() 
	{
		if (!smashed)
		{
			if (!MagnitizeMe)
			{
				CoinsPos.z = myTransform.position.z;
				CoinsPos.y = 1f;
				randpos = Random.Range(0, 10);
				// Random.Range with ints excludes the upper bound, so randpos is 0 to 9: 0–3 gives
				// x = 7 (4 in 10), 4–6 gives -7 and 7–9 gives 0 (3 in 10 each).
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
				// The first coin lands 170 units ahead of the bike along -z, and each further coin
				// 20 units beyond the previous one.
				CoinsPos.z = CoinsPos.z - 150f;
				// The bound is redrawn from 5 to 19 on every check, so the first five coins are
				// certain and the row ends at the first draw not above i, giving 5 to 19 coins.
				for (int i = 0; i < Random.Range(5, 20); i++)
				{
					CoinsPos.z = CoinsPos.z - 20f;
					Instantiate(Coins, CoinsPos, Coins.transform.rotation);
				}
			}
			else
			{
				CoinsPos.z = myTransform.position.z;
				CoinsPos.y = 1f;
				randpos = Random.Range(0, 10);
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
				for (int i = 0; i < Random.Range(5, 20); i++)
				{
					CoinsPos.z = CoinsPos.z - 20f;
					Instantiate(CoinMagnite, CoinsPos, Coins.transform.rotation);
				}
			}
		}
		else
		{
			// CancelInvoke with no arguments stops every invoked method on this component, so the
			// first spawner call after a crash shuts down all three.
			CancelInvoke();
		}
	}
	
	/// <summary>
	/// Places one invisibility pickup 150 units ahead along -z in a lane drawn as in MakeCoins;
	/// once smashed it cancels all timers instead.
	/// </summary>
	public virtual void MakeInvisible() 
	{
		if (!smashed)
		{
			CoinsPos = myTransform.position;
			CoinsPos.y = 1f;
			randpos = Random.Range(0, 10);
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
	/// Same as MakeInvisible, but for the magnet pickup.
	/// </summary>
	public virtual void MagnitizedCoins() 
	{
		if (!smashed)
		{
			CoinsPos = myTransform.position;
			CoinsPos.y = 1f;
			randpos = Random.Range(0, 10);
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
	
	/// <summary>
	/// Takes an object so that a boxed bool can be passed in, and unboxes it with the Boo runtime
	/// helper.
	/// </summary>
	public virtual void SetEnableUserInput(object enableInput) => queryUserInput = RuntimeServices.UnboxBoolean(enableInput);
	
	/// <summary>
	/// Locks the screen to landscape-left, hides the turbo renderers and resets the clock fields.
	/// It also restores time scale to 1 and unpauses audio, which Menu pauses, so a reloaded scene
	/// starts running. CurrentCar is set to 1 here, which decides the branch Start takes.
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
		Time.timeScale = 1;
		AudioListener.pause = false;
		myTransform = transform;
		seconds = 0;
		secondsconverted = 0;
		minutes = 0;
		hours = 0;
		CurrentCar = 1;
		CarColor = CurrentCar-1;
		WhichCar = "car00";
	}
	
	/// <summary>
	/// Runs as a coroutine. When CurrentCar is not 1, it waits one frame and then finds the wheels
	/// and body by tag. It then loads the upgrade values, sets the scene's target trip, loads Cash,
	/// builds the wheel colliders with the car's engine figures and starts WaitForASecond.
	/// </summary>
	public virtual IEnumerator Start() 
	{
		bool keyFound = true;
		// Peak torque per car, 400 higher at each step: car 1 gets 6600 and car 15 gets 12200.
		float torque01 = 6600f;
		float torque02 = 7000f;
		float torque03 = 7400f;
		float torque04 = 7800f;
		float torque05 = 8200f;
		float torque06 = 8600f;
		float torque07 = 9000f;
		float torque08 = 9400f;
		float torque09 = 9800f;
		float torque10 = 10200f;
		float torque11 = 10600f;
		float torque12 = 11000f;
		float torque13 = 11400f;
		float torque14 = 11800f;
		float torque15 = 12200f;
		if (CurrentCar != 1)
		{
			yield return new WaitForEndOfFrame();
			wheel00 = GameObject.FindWithTag("Player");
			wheelFR = (Transform) GameObject.FindWithTag("WheelFRTR").GetComponent(typeof(Transform));
			wheelBR = (Transform) GameObject.FindWithTag("WheelBRTR").GetComponent(typeof(Transform));
			carwheel01 = (Renderer) GameObject.FindWithTag("WheelBLRN").GetComponent(typeof(Renderer));
			carwheel02 = (Renderer) GameObject.FindWithTag("WheelBRRN").GetComponent(typeof(Renderer));
			carbody = (Renderer) GameObject.FindWithTag("Body").GetComponent(typeof(Renderer));
		}
		changelanespeed = 0.2f;
		// Each upgrade chain takes the highest-numbered key that exists: with CashHow03 and
		// CashHow01 both saved, CashHow03's value wins. With none saved, the default at the end of
		// the chain is used.
		if (PlayerPrefs.HasKey("CashHow05") == keyFound)
		{
			CoinsHowOften = PlayerPrefs.GetInt("CashHow05");
		}
		else if (PlayerPrefs.HasKey("CashHow04") == keyFound)
		{
			CoinsHowOften = PlayerPrefs.GetInt("CashHow04");
		}
		else if (PlayerPrefs.HasKey("CashHow03") == keyFound)
		{
			CoinsHowOften = PlayerPrefs.GetInt("CashHow03");
		}
		else if (PlayerPrefs.HasKey("CashHow02") == keyFound)
		{
			CoinsHowOften = PlayerPrefs.GetInt("CashHow02");
		}
		else if (PlayerPrefs.HasKey("CashHow01") == keyFound)
		{
			CoinsHowOften = PlayerPrefs.GetInt("CashHow01");
		}
		else
		{
			CoinsHowOften = 60;
		}
		if (PlayerPrefs.HasKey("CashVal05") == keyFound)
		{
			CoinsValue = PlayerPrefs.GetInt("CashVal05");
		}
		else if (PlayerPrefs.HasKey("CashVal04") == keyFound)
		{
			CoinsValue = PlayerPrefs.GetInt("CashVal04");
		}
		else if (PlayerPrefs.HasKey("CashVal03") == keyFound)
		{
			CoinsValue = PlayerPrefs.GetInt("CashVal03");
		}
		else if (PlayerPrefs.HasKey("CashVal02") == keyFound)
		{
			CoinsValue = PlayerPrefs.GetInt("CashVal02");
		}
		else if (PlayerPrefs.HasKey("CashVal01") == keyFound)
		{
			CoinsValue = PlayerPrefs.GetInt("CashVal01");
		}
		else
		{
			CoinsValue = 5;
		}
		if (PlayerPrefs.HasKey("InvisibleHow05") == keyFound)
		{
			PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow05");
		}
		else if (PlayerPrefs.HasKey("InvisibleHow04") == keyFound)
		{
			PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow04");
		}
		else if (PlayerPrefs.HasKey("InvisibleHow03") == keyFound)
		{
			PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow03");
		}
		else if (PlayerPrefs.HasKey("InvisibleHow02") == keyFound)
		{
			PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow02");
		}
		else if (PlayerPrefs.HasKey("InvisibleHow01") == keyFound)
		{
			PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow01");
		}
		else
		{
			PickUpInvisibleHowOften = 70;
		}
		if (PlayerPrefs.HasKey("InvisibleDur05") == keyFound)
		{
			InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur05");
		}
		else if (PlayerPrefs.HasKey("InvisibleDur04") == keyFound)
		{
			InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur04");
		}
		else if (PlayerPrefs.HasKey("InvisibleDur03") == keyFound)
		{
			InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur03");
		}
		else if (PlayerPrefs.HasKey("InvisibleDur02") == keyFound)
		{
			InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur02");
		}
		else if (PlayerPrefs.HasKey("InvisibleDur01") == keyFound)
		{
			InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur01");
		}
		else
		{
			InvisibleDuration = 10;
		}
		if (PlayerPrefs.HasKey("MagniteHow05") == keyFound)
		{
			PickUpMagnitizeHowOften = PlayerPrefs.GetInt("MagniteHow05");
		}
		else if (PlayerPrefs.HasKey("MagniteHow04") == keyFound)
		{
			PickUpMagnitizeHowOften = PlayerPrefs.GetInt("MagniteHow04");
		}
		else if (PlayerPrefs.HasKey("MagniteHow03") == keyFound)
		{
			PickUpMagnitizeHowOften = PlayerPrefs.GetInt("MagniteHow03");
		}
		else if (PlayerPrefs.HasKey("MagniteHow02") == keyFound)
		{
			PickUpMagnitizeHowOften = PlayerPrefs.GetInt("MagniteHow02");
		}
		else if (PlayerPrefs.HasKey("MagniteHow01") == keyFound)
		{
			PickUpMagnitizeHowOften = PlayerPrefs.GetInt("MagniteHow01");
		}
		else
		{
			PickUpMagnitizeHowOften = 40;
		}
		if (PlayerPrefs.HasKey("MagniteDur05") == keyFound)
		{
			YieldDuration = PlayerPrefs.GetInt("MagniteDur05");
		}
		else if (PlayerPrefs.HasKey("MagniteDur04") == keyFound)
		{
			YieldDuration = PlayerPrefs.GetInt("MagniteDur04");
		}
		else if (PlayerPrefs.HasKey("MagniteDur03") == keyFound)
		{
			YieldDuration = PlayerPrefs.GetInt("MagniteDur03");
		}
		else if (PlayerPrefs.HasKey("MagniteDur02") == keyFound)
		{
			YieldDuration = PlayerPrefs.GetInt("MagniteDur02");
		}
		else if (PlayerPrefs.HasKey("MagniteDur01") == keyFound)
		{
			YieldDuration = PlayerPrefs.GetInt("MagniteDur01");
		}
		else
		{
			YieldDuration = 10;
		}
		// Each scene sets its target trip and marks the unlock as pending only if the next scene's
		// key has not been saved, so replaying an unlocked scene shows no message.
		if (Application.loadedLevelName == "Scene01" || Application.loadedLevelName == "Scene02" || Application.loadedLevelName == "Scene03")
		{
			if (Application.loadedLevelName == "Scene01")
			{
				tripdistance = 300;
				if (PlayerPrefs.HasKey("Scene02") != keyFound)
				{
					ShowedUnlockMessage = true;
				}
			}
			else if (Application.loadedLevelName == "Scene02")
			{
				tripdistance = 700;
				if (PlayerPrefs.HasKey("Scene03") != keyFound)
				{
					ShowedUnlockMessage = true;
				}
			}
			else if (Application.loadedLevelName == "Scene03")
			{
				tripdistance = 1000;
				if (PlayerPrefs.HasKey("Scene04") != keyFound)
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
				if (PlayerPrefs.HasKey("Scene05") != keyFound)
				{
					ShowedUnlockMessage = true;
				}
			}
			else if (Application.loadedLevelName == "Scene05")
			{
				tripdistance = 1700;
				if (PlayerPrefs.HasKey("Scene06") != keyFound)
				{
					ShowedUnlockMessage = true;
				}
			}
			else if (Application.loadedLevelName == "Scene06")
			{
				tripdistance = 2000;
				if (PlayerPrefs.HasKey("Scene07") != keyFound)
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
				if (PlayerPrefs.HasKey("Scene08") != keyFound)
				{
					ShowedUnlockMessage = true;
				}
			}
			else if (Application.loadedLevelName == "Scene08")
			{
				tripdistance = 2700;
				if (PlayerPrefs.HasKey("Scene09") != keyFound)
				{
					ShowedUnlockMessage = true;
				}
			}
			else if (Application.loadedLevelName == "Scene09")
			{
				tripdistance = 3000;
				if (PlayerPrefs.HasKey("Scene10") != keyFound)
				{
					ShowedUnlockMessage = true;
				}
			}
		}
		print("tripdistance is = " + tripdistance);
		leftposition = 7f;
		rightposition = -7f;
		LeftOrRight = "Middle";
		YieldGUI.SetActive(false);
		InvisibleGUI.SetActive(false);
		finishlinestats.SetActive(false);
		unlocknextmission.SetActive(false);
		// Needs an entry in MyMaterial at CarColor; car 1 uses index 0.
		carbody.material.mainTexture = MyMaterial[CarColor];
		// On a first run, creates the "Cash" key at 0 so that later reads find it.
		if (PlayerPrefs.HasKey("Cash") == keyFound)
		{
			Cash = PlayerPrefs.GetInt("Cash");
		}
		else
		{
			Cash = 0;
			PlayerPrefs.SetInt("Cash", Cash);
		}
		CoinsGUI.text = string.Empty + Cash;
		carsleft = 0;
		lastPosition = myTransform.position;
		groundDustEffect.GetComponent<ParticleEmitter>().emit = false;
		// Two wheels only; the front one steers up to 40 degrees, and both are powered and
		// handbraked.
		wheels = new WheelData09[2];
		for (int i = 0; i < 2; i++)
		{
			wheels[i] = new WheelData09();
		}
		wheels[0].graphic = wheelFR;
		wheels[1].graphic = wheelBR;
		wheels[0].maxSteerAngle = 40f;
		wheels[0].powered = true;
		wheels[1].powered = true;
		wheels[0].handbraked = true;
		wheels[1].handbraked = true;
		for (int i = 0; i < wheels.Length; i++)
		{
			if (wheels[i].graphic == null)
			{
				print("You need to assign all four wheels for the car script!");
			}
			wheels[i].originalRotation = wheels[i].graphic.localRotation;
			// Each collider sits on its own child object at the wheel graphic's position, so the
			// suspension acts at the wheel.
			GameObject colliderObject = new GameObject("WheelCollider");
			colliderObject.transform.parent = myTransform;
			colliderObject.transform.position = wheels[i].graphic.position;
			wheels[i].coll = (WheelCollider) colliderObject.AddComponent(typeof(WheelCollider));
			// suspensionSpring is a struct, so it is read, changed and written back; the second
			// read keeps the spring value just written.
			JointSpring spring = wheels[i].coll.suspensionSpring;
			spring.spring = springs;
			wheels[i].coll.suspensionSpring = spring;
			JointSpring damper = wheels[i].coll.suspensionSpring;
			damper.damper = dampers;
			wheels[i].coll.suspensionSpring = damper;
			// Zero stiffness removes the collider's own tyre grip, so the colliders only carry
			// suspension and ground contact while HandlePhysics supplies the drive, brake and
			// cornering forces.
			WheelFrictionCurve forwardFriction = wheels[i].coll.forwardFriction;
			forwardFriction.stiffness = 0;
			wheels[i].coll.forwardFriction = forwardFriction;
			WheelFrictionCurve sidewaysFriction = wheels[i].coll.sidewaysFriction;
			sidewaysFriction.stiffness = 0;
			wheels[i].coll.sidewaysFriction = sidewaysFriction;
			wheels[i].coll.suspensionDistance = 0.4f;
			wheels[i].coll.radius = 0.72f;
			wheels[i].coll.mass = 2f;
			// The engine table sits inside the wheel loop and runs once per wheel with the same
			// result; cars 6 to 10 also set that wheel's radius to 0.81, and car 15 sets it to
			// 0.72. Per car, minRPM rises by 400 from 1400, maxRPM is 5000 above it and lane speed
			// rises by 0.01.
			if (CurrentCar == 1)
			{
				GetComponent<Rigidbody>().mass = 10000f;
				maxTorque = (int) torque01;
				minRPM = 1400;
				maxRPM = 6400;
				shiftDownRPM = 1900;
				shiftUpRPM = 5900;
				changelanespeed = 0.21f;
			}
			else if (CurrentCar == 2)
			{
				GetComponent<Rigidbody>().mass = 10000f;
				maxTorque = (int) torque02;
				minRPM = 1800;
				maxRPM = 6800;
				shiftDownRPM = 2300;
				shiftUpRPM = 6300;
				changelanespeed = 0.22f;
			}
			else if (CurrentCar == 3)
			{
				GetComponent<Rigidbody>().mass = 10000f;
				maxTorque = (int) torque03;
				minRPM = 2200;
				maxRPM = 7200;
				shiftDownRPM = 2700;
				shiftUpRPM = 6700;
				changelanespeed = 0.23f;
			}
			else if (CurrentCar == 4)
			{
				GetComponent<Rigidbody>().mass = 10000f;
				maxTorque = (int) torque04;
				minRPM = 2600;
				maxRPM = 7600;
				shiftDownRPM = 3100;
				shiftUpRPM = 7100;
				changelanespeed = 0.24f;
			}
			else if (CurrentCar == 5)
			{
				GetComponent<Rigidbody>().mass = 10000f;
				maxTorque = (int) torque05;
				minRPM = 3000;
				maxRPM = 8000;
				shiftDownRPM = 3500;
				shiftUpRPM = 7500;
				changelanespeed = 0.25f;
			}
			else if (CurrentCar == 6)
			{
				GetComponent<Rigidbody>().mass = 10000f;
				maxTorque = (int) torque06;
				minRPM = 3400;
				maxRPM = 8400;
				shiftDownRPM = 3900;
				shiftUpRPM = 7900;
				changelanespeed = 0.26f;
				wheels[i].coll.radius = 0.81f;
			}
			else if (CurrentCar == 7)
			{
				GetComponent<Rigidbody>().mass = 10000f;
				maxTorque = (int) torque07;
				minRPM = 3800;
				maxRPM = 8800;
				shiftDownRPM = 4300;
				shiftUpRPM = 8300;
				changelanespeed = 0.27f;
				wheels[i].coll.radius = 0.81f;
			}
			else if (CurrentCar == 8)
			{
				GetComponent<Rigidbody>().mass = 10000f;
				maxTorque = (int) torque08;
				minRPM = 4200;
				maxRPM = 9200;
				shiftDownRPM = 4700;
				shiftUpRPM = 8700;
				changelanespeed = 0.28f;
				wheels[i].coll.radius = 0.81f;
			}
			else if (CurrentCar == 9)
			{
				GetComponent<Rigidbody>().mass = 10000f;
				maxTorque = (int) torque09;
				minRPM = 4600;
				maxRPM = 9600;
				shiftDownRPM = 5100;
				shiftUpRPM = 9100;
				changelanespeed = 0.29f;
				wheels[i].coll.radius = 0.81f;
			}
			else if (CurrentCar == 10)
			{
				GetComponent<Rigidbody>().mass = 10000f;
				maxTorque = (int) torque10;
				minRPM = 5000;
				maxRPM = 10000;
				shiftDownRPM = 5500;
				shiftUpRPM = 9300;
				changelanespeed = 0.3f;
				wheels[i].coll.radius = 0.81f;
			}
			else if (CurrentCar == 11)
			{
				GetComponent<Rigidbody>().mass = 10000f;
				maxTorque = (int) torque11;
				minRPM = 5400;
				maxRPM = 10400;
				shiftDownRPM = 5900;
				shiftUpRPM = 9700;
				changelanespeed = 0.31f;
			}
			else if (CurrentCar == 12)
			{
				GetComponent<Rigidbody>().mass = 10000f;
				maxTorque = (int) torque12;
				minRPM = 5800;
				maxRPM = 10800;
				shiftDownRPM = 6300;
				shiftUpRPM = 10100;
				changelanespeed = 0.32f;
			}
			else if (CurrentCar == 13)
			{
				GetComponent<Rigidbody>().mass = 10000f;
				maxTorque = (int) torque13;
				minRPM = 6200;
				maxRPM = 11200;
				shiftDownRPM = 6700;
				shiftUpRPM = 10500;
				changelanespeed = 0.33f;
			}
			else if (CurrentCar == 14)
			{
				GetComponent<Rigidbody>().mass = 10000f;
				maxTorque = (int) torque14;
				minRPM = 6600;
				maxRPM = 11600;
				shiftDownRPM = 7100;
				shiftUpRPM = 10900;
				changelanespeed = 0.34f;
			}
			else if (CurrentCar == 15)
			{
				GetComponent<Rigidbody>().mass = 10000f;
				maxTorque = (int) torque15;
				minRPM = 7000;
				maxRPM = 12000;
				shiftDownRPM = 7500;
				shiftUpRPM = 11300;
				changelanespeed = 0.35f;
				wheels[i].coll.radius = 0.72f;
			}
		}
		print("CurrentCar = " + CurrentCar);
		// HandlePhysics applies the drive forces at this height.
		wheelY = wheels[0].graphic.localPosition.y;
		Vector3 centerOfMass = GetComponent<Rigidbody>().centerOfMass;
		centerOfMass.y = cogY;
		GetComponent<Rigidbody>().centerOfMass = centerOfMass;
		gear = 1;
		// CarIsReady becomes true one second later, and until then FixedUpdate holds the body
		// still.
		StartCoroutine_Auto(WaitForASecond());
		// WaitForASecond resets curseconds again, so the displayed clock counts from the moment
		// the car becomes ready.
		curseconds = Time.time;
		minutes = 0;
		hours = 0;
	}
	
	/// <summary>
	/// Per-frame bookkeeping, only while queryUserInput is set: clock, speed readout, fall check,
	/// distance, unlock check and the airborne exhaust effect. Unless smashed, it ends by resetting
	/// the inputs to full throttle, no steering and no brake, so lanes change only through GoLeft
	/// and GoRight.
	/// </summary>
	public virtual void Update() 
	{
		if (queryUserInput)
		{
			// When seconds reaches 60, minutes goes up and the next frame's seconds drops back
			// below 60. At 75.4 s elapsed, minutes is 1 and secondsconverted is 15, shown as
			// "1:15"; seconds are not padded, so 65 s shows "1:5".
			seconds = (int) (Time.time - curseconds - 60 * minutes);
			secondsconverted = (int) ((Time.time - curseconds) % 60);
			if (seconds >= 60)
			{
				minutes++;
			}
			if (minutes >= 60)
			{
				minutes = 0;
				hours++;
			}
			curtime.text = string.Empty + minutes + ":" + secondsconverted;
			myspeed = (int) (GetComponent<Rigidbody>().velocity.magnitude * 2.237f);
			myspeedgui.text = string.Empty + myspeed + "/kmh";
			// Falling below y = -5 ends the run; Detonate sets smashed at once, so this does not
			// start it again on later frames.
			if (!(myTransform.position.y >= -5f) && !smashed)
			{
				StartCoroutine(Detonate());
			}
			distanceTravelled += (myTransform.position - lastPosition).magnitude;
			lastPosition = myTransform.position;
			trip = Mathf.Round(distanceTravelled / 100 * 10f) / 10f;
			// Runs once: the pending flag is cleared right after the coroutine starts.
			if (!(trip <= tripdistance) && ShowedUnlockMessage)
			{
				StartCoroutine(ShowUnlockMessage());
				ShowedUnlockMessage = false;
			}
			mySpeedGUI.text = string.Empty + trip + "km";
			// While airborne, emits at most once every fireRate1 seconds.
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
			if (!smashed)
			{
				motor = 1;
				steer = 0;
				brake = 0;
			}
		}
	}
	
	/// <summary>
	/// Only on the ground and before a crash. It moves the lane one step toward "Right" (x = -7):
	/// Middle becomes Right and Left becomes Middle; when already Right, the lane stays and
	/// velocity.z rises by 5 instead. Each accepted call plays the lean animation at triple speed,
	/// tells the camera to rotate left and emits the boost effect and sound.
	/// </summary>
	public virtual void GoRight() 
	{
		if (onGround && !smashed)
		{
			myAnimation.wrapMode = WrapMode.Once;
			myAnimation["Bike2Right"].speed = 3;
			myAnimation.Play("Bike2Right");
			if (LeftOrRight == "Middle")
			{
				LeftOrRight = "Right";
			}
			else if (LeftOrRight == "Left")
			{
				LeftOrRight = "Middle";
			}
			else
			{
				float vz = GetComponent<Rigidbody>().velocity.z + 5;
				Vector3 velocity = GetComponent<Rigidbody>().velocity;
				velocity.z = vz;
				GetComponent<Rigidbody>().velocity = velocity;
			}
			camera1.SendMessage("RotateLeft");
			accelerationfire.Emit();
			GetComponent<AudioSource>().pitch = 1;
			GetComponent<AudioSource>().volume = 1;
			GetComponent<AudioSource>().PlayOneShot(accelerationexplode);
		}
	}
	
	/// <summary>
	/// Mirror of GoRight toward "Left" (x = 7); the camera is told to rotate right.
	/// </summary>
	public virtual void GoLeft() 
	{
		if (onGround && !smashed)
		{
			myAnimation.wrapMode = WrapMode.Once;
			myAnimation["Bike2Left"].speed = 3;
			myAnimation.Play("Bike2Left");
			if (LeftOrRight == "Middle")
			{
				LeftOrRight = "Left";
			}
			else if (LeftOrRight == "Right")
			{
				LeftOrRight = "Middle";
			}
			else
			{
				float vz = GetComponent<Rigidbody>().velocity.z + 5;
				Vector3 velocity = GetComponent<Rigidbody>().velocity;
				velocity.z = vz;
				GetComponent<Rigidbody>().velocity = velocity;
			}
			camera1.SendMessage("RotateRight");
			accelerationfire.Emit();
			GetComponent<AudioSource>().pitch = 1;
			GetComponent<AudioSource>().volume = 1;
			GetComponent<AudioSource>().PlayOneShot(accelerationexplode);
		}
	}
	
	/// <summary>
	/// Starts a half-second lift that FixedUpdate applies; goup blocks a new lift until FixedUpdate
	/// clears it after the deadline.
	/// </summary>
	public virtual void GoUp() 
	{
		if (!goup && onGround && !smashed)
		{
			gouptimer = Time.time + 0.5f;
			goup = true;
			accelerationfire.Emit();
			GetComponent<AudioSource>().pitch = 1;
			GetComponent<AudioSource>().volume = 1;
			GetComponent<AudioSource>().PlayOneShot(accelerationexplode);
		}
	}
	
	/// <summary>
	/// Coroutine that, for 1.5 seconds, shrinks both wheel colliders to radius 0.1, halves the
	/// wheel graphics and sets the body capsule radius to 0.5. Afterwards it sets the radii to 0.72
	/// and 1.08 and doubles the graphics back.
	/// </summary>
	public virtual IEnumerator GoDown() 
	{
		if (onGround && !smashed)
		{
			for (int i = 0; i < wheels.Length; i++)
			{
				wheels[i].coll.radius = 0.1f;
			}
			wheelFR.localScale = wheelFR.localScale / 2;
			wheelBR.localScale = wheelBR.localScale / 2;
			mycollider.radius = 0.5f;
			yield return new WaitForSeconds(1.5f);
			mycollider.radius = 1.08f;
			for (int i = 0; i < wheels.Length; i++)
			{
				wheels[i].coll.radius = 0.72f;
			}
			wheelFR.localScale = wheelFR.localScale * 2;
			wheelBR.localScale = wheelBR.localScale * 2;
		}
	}
	
	/// <summary>
	/// Plays the click and then pauses all audio through AudioListener.pause; Awake clears the
	/// pause on the next scene load.
	/// </summary>
	public virtual void Menu() 
	{
		GetComponent<AudioSource>().PlayOneShot(click);
		AudioListener.pause = true;
	}
	
	/// <summary>
	/// Stops the current sound, plays the click and reloads the current scene half a second later
	/// through loadrestart.
	/// </summary>
	public virtual void Restart() 
	{
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot(click);
		StartCoroutine(loadrestart());
	}
	
	/// <summary>
	/// For Scene01 to Scene09, saves the next scene's unlock key. It then shows the unlock panel
	/// for 5 seconds and saves Cash through WinGame; other scene names save no key but still show
	/// the panel.
	/// </summary>
	public virtual IEnumerator ShowUnlockMessage() 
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
		yield return new WaitForSeconds(5);
		unlocknextmission.SetActive(false);
		WinGame();
	}
	
	/// <summary>
	/// Physics step, in this order: apply the GoUp lift; fix throttle and x by crash state; run the
	/// drive model on the ground or only engine revs in the air; update the wheels and speed caps
	/// once ready; then ease x toward the lane.
	/// </summary>
	public virtual void FixedUpdate() 
	{
		Vector3 position;
		if (gouptimer > Time.time)
		{
			// Sets vertical speed to 3 on each step of the half-second window, overriding
			// gravity's effect on y while it lasts.
			GetComponent<Rigidbody>().AddForce(Vector3.up * 3);
			GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, 3, GetComponent<Rigidbody>().velocity.z);
		}
		else
		{
			goup = false;
		}
		// After a crash, the body is held at its lane's x with full brake and no throttle.
		if (smashed)
		{
			motor = 0;
			brake = 1;
			if (LeftOrRight == "Right")
			{
				position = myTransform.position;
				position.x = -7f;
				myTransform.position = position;
			}
			else if (LeftOrRight == "Left")
			{
				position = myTransform.position;
				position.x = 7f;
				myTransform.position = position;
			}
			else if (LeftOrRight == "Middle")
			{
				position = myTransform.position;
				position.x = 0;
				myTransform.position = position;
			}
		}
		else
		{
			motor = 1;
			steer = 0;
			brake = 0;
			// Clamps x to the road's -7..7 and resets rotation on every step while running.
			if (!(myTransform.position.x >= -7f))
			{
				position = myTransform.position;
				position.x = -7f;
				myTransform.position = position;
			}
			else if (!(myTransform.position.x <= 7f))
			{
				position = myTransform.position;
				position.x = 7f;
				myTransform.position = position;
			}
			myTransform.rotation = Quaternion.identity;
		}
		// onGround is the value UpdateWheels left on the previous step.
		if (onGround)
		{
			HandlePhysics();
		}
		else
		{
			// In the air, CalcEngine only changes engineRPM and returns 0.
			CalcEngine();
		}
		if (CarIsReady)
		{
			UpdateWheels();
			// Caps upward speed at 5.
			if (!(GetComponent<Rigidbody>().velocity.y <= 5))
			{
				Vector3 velocity = GetComponent<Rigidbody>().velocity;
				velocity.y = 5;
				GetComponent<Rigidbody>().velocity = velocity;
			}
		}
		else
		{
			// Holds the body still until the car is ready.
			GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
		if (skidding || chatter || smashed)
		{
			GetComponent<AudioSource>().pitch = 1;
			GetComponent<AudioSource>().volume = 1;
		}
		// Each branch lerps x toward its lane by changelanespeed; once x has reached or passed the
		// lane value, it only reasserts throttle.
		if (LeftOrRight == "Right")
		{
			if (!(myTransform.position.x <= -7f))
			{
				float x = Mathf.Lerp(myTransform.position.x, rightposition, changelanespeed);
				position = myTransform.position;
				position.x = x;
				myTransform.position = position;
			}
			else
			{
				brake = 0;
				motor = 1f;
			}
		}
		else if (LeftOrRight == "Left")
		{
			if (!(myTransform.position.x >= 7f))
			{
				float x = Mathf.Lerp(myTransform.position.x, leftposition, changelanespeed);
				position = myTransform.position;
				position.x = x;
				myTransform.position = position;
			}
			else
			{
				brake = 0;
				motor = 1f;
			}
		}
		else if (LeftOrRight == "Middle")
		{
			// Middle uses a ±0.1 dead band; outside it, x is moved and the step returns at once,
			// and inside it x is left alone.
			if (myTransform.position.x < -0.1f || !(myTransform.position.x <= 0.1f))
			{
				float x = Mathf.Lerp(myTransform.position.x, 0, changelanespeed);
				position = myTransform.position;
				position.x = x;
				myTransform.position = position;
				return;
			}
			brake = 0;
			motor = 1f;
		}
	}
	
	public virtual Vector3 Target() => myTransform.position;
	
	/// <summary>
	/// Emits ground dust, plays the skid sound 0.3 s later and clears skidding 0.2 s after that.
	/// </summary>
	public virtual IEnumerator ChangePosition() 
	{
		groundDustEffect.GetComponent<ParticleEmitter>().Emit();
		yield return new WaitForSeconds(0.3f);
		GetComponent<AudioSource>().pitch = 1;
		GetComponent<AudioSource>().volume = 1;
		GetComponent<AudioSource>().PlayOneShot(carskid);
		yield return new WaitForSeconds(0.2f);
		skidding = false;
	}
	
	/// <summary>
	/// Spins and places each wheel graphic, recomputes onGround from the colliders and emits dust
	/// while skidding with slip above 0.5.
	/// </summary>
	public virtual void UpdateWheels() 
	{
		// handbrake × speed × 0.1, capped at 1: at 20 units per second with full handbrake this
		// gives 2, capped to 1.
		float handbrakeSlip = handbrake * GetComponent<Rigidbody>().velocity.magnitude * 0.1f;
		if (!(handbrakeSlip <= 1))
		{
			handbrakeSlip = 1;
		}
		// Cleared before the loop, so onGround ends true only if at least one wheel is grounded on
		// this step.
		onGround = false;
		for (int i = 0; i < wheels.Length; i++)
		{
			// Degrees turned this step: wheelRPM / 60 revolutions per second × 360 × step time,
			// signed by -rev; at wheelRPM 600 and 0.02 s that is 72 degrees. Repeat then wraps the
			// angle into 0..360.
			wheels[i].rotation = wheels[i].rotation + wheelRPM / 60f * -rev * 360f * Time.fixedDeltaTime;
			wheels[i].rotation = Mathf.Repeat(wheels[i].rotation, 360f);
			wheels[i].graphic.localRotation = Quaternion.Euler(wheels[i].rotation, wheels[i].maxSteerAngle * steer, 0) * wheels[i].originalRotation;
			if (wheels[i].coll.isGrounded)
			{
				onGround = true;
				flying = false;
				flue = true;
			}
			else if (this.enabled)
			{
				flying = true;
			}
			slip = cornerSlip + (!wheels[i].powered ? 0 : driveSlip) + (!wheels[i].handbraked ? 0 : handbrakeSlip);
			WheelHit groundHit;
			WheelCollider wheelCollider = wheels[i].coll;
			if (wheelCollider.GetGroundHit(out groundHit))
			{
				// Moves the graphic along local y so that its bottom sits on the hit point; the
				// distance from hit point to wheel centre along up, minus the radius, is the gap
				// to remove.
				float y = wheels[i].graphic.localPosition.y - (Vector3.Dot(wheels[i].graphic.position - groundHit.point, myTransform.up) - wheels[i].coll.radius);
				Vector3 localPosition = wheels[i].graphic.localPosition;
				localPosition.y = y;
				wheels[i].graphic.localPosition = localPosition;
				if (skidding && !(slip <= 0.5f))
				{
					groundDustEffect.position = groundHit.point;
					groundDustEffect.GetComponent<ParticleEmitter>().worldVelocity = GetComponent<Rigidbody>().velocity * 0.5f;
					// Emission grows with slip beyond 0.5: slip 1.0 gives 1.5.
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
	}
	
	/// <summary>
	/// Shifts at most one gear up and one down per call, and only in forward gears: up above
	/// shiftUpRPM until the last ratio, down below shiftDownRPM to no lower than gear 1.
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
	/// Returns the drive force magnitude; any brake plus handbrake over 0.1 cuts the throttle
	/// first.
	/// </summary>
	public virtual float CalcEngine() 
	{
		float torque;
		if (!(brake + handbrake <= 0.1f))
		{
			motor = 0;
		}
		if (!onGround)
		{
			// In the air, RPM climbs while throttle is above 0.3 and falls below it: with motor 1
			// and a 0.02 s step it rises 350 per call, clamped between minRPM and maxRPM.
			engineRPM += (motor - 0.3f) * 25000f * Time.deltaTime;
			engineRPM = Mathf.Clamp(engineRPM, minRPM, maxRPM);
			torque = 0;
		}
		else
		{
			AutomaticTransmission();
			// On the ground, RPM follows wheel speed through the gear: wheelRPM 600 in gear 1
			// gives 600 × 2.66 × 3.4 ≈ 5426, floored at minRPM.
			engineRPM = wheelRPM * gearRatios[gear] * finalDriveRatio;
			if (!(engineRPM >= minRPM))
			{
				engineRPM = minRPM;
			}
			if (!(engineRPM >= maxRPM))
			{
				// normRPM is 0 at half maxRPM and approaches 1 at maxRPM, so torqueCurve peaks at
				// 1 mid-range and falls toward 0.5. For car 1 at 3200 RPM in gear 1: curve 1 and
				// gearFactor 2.66 × 3.4 / 0.6 ≈ 15.07, so full throttle gives about 6600 × 15.07 ≈
				// 99,500.
				float normRPM = 2 * (engineRPM / maxRPM) - 1;
				float torqueCurve = 0.5f * (-normRPM * normRPM + 2);
				float gearFactor = gearRatios[gear] * finalDriveRatio / wheelRadius;
				torque = motor * maxTorque * torqueCurve * gearFactor;
			}
			else
			{
				// At or above maxRPM there is no drive force.
				torque = 0;
			}
		}
		return torque;
	}
	
	/// <summary>
	/// Ground drive model. It derives wheel speed, travel direction and reverse state, applies one
	/// combined brake, engine and cornering force at wheel height, and then eases a yaw rate toward
	/// the steering target and rotates the body by it.
	/// </summary>
	public virtual void HandlePhysics() 
	{
		Vector3 velo = GetComponent<Rigidbody>().velocity;
		// wheelRPM = speed × 30, so 20 units per second gives 600.
		wheelRPM = velo.magnitude * 60f * 0.5f;
		// Zeroing the y angular velocity leaves yaw entirely to the steerVelo rotation at the end.
		GetComponent<Rigidbody>().angularVelocity = new Vector3(GetComponent<Rigidbody>().angularVelocity.x, 0, GetComponent<Rigidbody>().angularVelocity.z);
		// The drive direction is the body's backward axis flattened to the ground; with identity
		// rotation, that is -z.
		Vector3 dir = -myTransform.TransformDirection(Vector3.forward);
		Vector3 flatDir = Vector3.Normalize(new Vector3(dir.x, 0, dir.z));
		Vector3 flatVelo = new Vector3(velo.x, 0, velo.z);
		rev = Mathf.Sign(Vector3.Dot(flatVelo, flatDir));
		// Braking while rolling back or almost stopped selects reverse; "almost stopped" means a
		// flat speed under about 0.71.
		if (rev < 0 || !(flatVelo.sqrMagnitude >= 0.5f))
		{
			if (!(brake <= 0.1f))
			{
				gear = 0;
			}
		}
		// In reverse, brake and motor swap, so the brake drives backwards; pressing the original
		// throttle while stopped or moving forward returns to gear 1.
		if (gear == 0)
		{
			float swap = brake;
			brake = motor;
			motor = swap;
			if (rev > 0 || !(flatVelo.sqrMagnitude >= 0.5f))
			{
				if (!(brake <= 0.1f))
				{
					gear = 1;
				}
			}
		}
		Vector3 engineForce = flatDir * CalcEngine();
		float totalbrake = brake + handbrake * 0.5f;
		if (!(totalbrake <= 1f))
		{
			totalbrake = 1f;
		}
		// Opposes the flat velocity; since the force scales with mass, full brake with
		// maxBrakeAccel 10 decelerates by 10 units/s² whatever the mass.
		Vector3 brakeForce = -flatVelo.normalized * totalbrake * GetComponent<Rigidbody>().mass * maxBrakeAccel;
		// Builds the target velocity: the current flat speed along the heading, turned by steer ×
		// 30 degrees and signed by rev.
		flatDir *= flatVelo.magnitude;
		flatDir = Quaternion.AngleAxis(steer * 30f, Vector3.up) * flatDir;
		flatDir *= rev;
		// diff is how far velocity is from the target; the correction uses diff capped at
		// maxCornerAccel, so a cornerAccel of 5 against a cap of 10 gives cornerSlip 0.125.
		float diff = (flatVelo - flatDir).magnitude;
		float cornerAccel = maxCornerAccel;
		if (!(cornerAccel <= diff))
		{
			cornerAccel = diff;
		}
		Vector3 cornerForce = -(flatVelo - flatDir).normalized * cornerAccel * GetComponent<Rigidbody>().mass;
		cornerSlip = Mathf.Pow(cornerAccel / maxCornerAccel, 3);
		GetComponent<Rigidbody>().AddForceAtPosition(brakeForce + engineForce + cornerForce, myTransform.position + myTransform.up * wheelY);
		// The handbrake multiplies steering response up to 5× when moving forward; in reverse the
		// factor stays 1.
		float handbrakeFactor = 1 + handbrake * 4;
		if (!(rev >= 0))
		{
			handbrakeFactor = 1;
		}
		// Larger at low speed: 16 at rest and 2 at 7 units per second, before the handbrake
		// factor.
		float veloSteer = (15 / (2 * velo.magnitude + 1) + 1) * handbrakeFactor;
		float steerGrip = 1 - handlingTendency * cornerSlip;
		// When the yaw already turns with the steer direction, cornerSlip weakens grip; otherwise
		// grip is full.
		if (!(rev * steer * steerVelo >= 0))
		{
			steerGrip = 1;
		}
		float maxRotSteer = 2 * Time.fixedDeltaTime * handbrakeFactor * steerGrip;
		float speed = velo.magnitude;
		// Above speed 1 the factor grows as speed^0.3; below it, the factor equals speed, so it
		// fades to 0 at rest.
		float veloFactor = speed >= 1f ? Mathf.Pow(velo.magnitude, 0.3f) : speed;
		float steerVeloInput = rev * steer * veloFactor * 0.5f * Time.fixedDeltaTime * handbrakeFactor;
		if (!(velo.magnitude >= 0.1f))
		{
			steerVeloInput = 0;
		}
		// Moves steerVelo toward the target by 0.02 × step × veloSteer per call without
		// overshooting, then clamps it to ±maxRotSteer.
		if (!(steerVeloInput <= steerVelo))
		{
			steerVelo += 0.02f * Time.fixedDeltaTime * veloSteer;
			if (!(steerVeloInput >= steerVelo))
			{
				steerVelo = steerVeloInput;
			}
		}
		else
		{
			steerVelo -= 0.02f * Time.fixedDeltaTime * veloSteer;
			if (!(steerVeloInput <= steerVelo))
			{
				steerVelo = steerVeloInput;
			}
		}
		steerVelo = Mathf.Clamp(steerVelo, -maxRotSteer, maxRotSteer);
		// steerVelo is in radians; 57.2958 converts it to degrees for Rotate.
		myTransform.Rotate(Vector3.up * steerVelo * 57.295788f);
	}
	
	/// <summary>
	/// Marks the car ready one second after Start and restarts the run clock at that moment; the
	/// flag check keeps a second call from resetting the clock.
	/// </summary>
	public virtual IEnumerator WaitForASecond() 
	{
		yield return new WaitForSeconds(1);
		if (!CarIsReady)
		{
			CarIsReady = true;
			curseconds = Time.time;
		}
	}
	
	/// <summary>
	/// Empty; WinGame calls it before saving.
	/// </summary>
	public virtual void endrace() 
	{
	}
	
	/// <summary>
	/// A coroutine, so it can wait between freeing the hit car and showing the crash effects.
	/// </summary>
	public virtual IEnumerator OnCollisionEnter(Collision collision) 
	{
		if (collision.gameObject != null)
		{
			if (collision.gameObject.tag == "DeathCollider")
			{
				StartCoroutine(Detonate());
			}
			// Car hits are ignored while invisible and during the first 5 seconds of the run.
			if (collision.gameObject.tag == "Cars" && !CurrentlyInvisible && !(Time.time - curseconds <= 5f))
			{
				if (collision.gameObject.GetComponent<Rigidbody>())
				{
					// Turns the hit car into a free, falling body; after the frame it pushes the
					// car away with a unit force and sets its velocity to (0, 0, -3).
					collision.gameObject.GetComponent<Rigidbody>().isKinematic = false;
					collision.gameObject.GetComponent<Rigidbody>().useGravity = true;
					yield return new WaitForEndOfFrame();
					Vector3 direction = collision.gameObject.transform.position - transform.position;
					collision.gameObject.GetComponent<Rigidbody>().AddForceAtPosition(direction.normalized, transform.position);
					collision.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, -3f);
				}
				// Detonate runs before the sparks, so the crash state is set first; smoke and
				// glass follow 0.1 s later.
				StartCoroutine(Detonate());
				Sparkles01.Emit();
				Sparkles02.Emit();
				yield return new WaitForSeconds(0.1f);
				collisionsmoke.Emit();
				collisionglass.Emit();
			}
		}
	}
	
	/// <summary>
	/// Adds to both the saved balance and this run's earnings; the coin readout is not refreshed
	/// here.
	/// </summary>
	public virtual void AddCash(int val) 
	{
		Cash += val;
		CashEarned += val;
	}
	
	/// <summary>
	/// Counts damaged cars in the static carsleft.
	/// </summary>
	public virtual void CarDamaged() 
	{
		carsleft++;
	}
	
	/// <summary>
	/// Handles pickups by tag. A coin adds CoinsValue to Cash and earnings and plays the scale
	/// animation for 5 seconds. Magnet and invisibility pickups run their whole timed effect inside
	/// this coroutine, and glass gets a BreakGlass message.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter(Collider other) 
	{
		if (other.gameObject != null)
		{
			if (other.gameObject.tag == "Coin")
			{
				GetComponent<AudioSource>().volume = 1;
				GetComponent<AudioSource>().pitch = 1;
				GetComponent<AudioSource>().PlayOneShot(CoinSound);
				Cash += CoinsValue;
				CashEarned += CoinsValue;
				Destroy(other.gameObject);
				newpos = myTransform.position;
				newpos.z = newpos.z - 40f;
				CoinAnim.wrapMode = WrapMode.Once;
				CoinAnim.Play("CoinAnimScale");
				CoinsGUI.text = string.Empty + Cash;
				yield return new WaitForSeconds(5);
				CoinAnim.wrapMode = WrapMode.Loop;
				CoinAnim.Play("CoinAnim");
			}
			else if (other.gameObject.tag == "PickUpMagnitize")
			{
				GetComponent<AudioSource>().volume = 1;
				GetComponent<AudioSource>().pitch = 1;
				GetComponent<AudioSource>().PlayOneShot(PickUpSound);
				Destroy(other.gameObject);
				newpos = myTransform.position;
				newpos.z = newpos.z - 40f;
				MagnitizeMe = true;
				YieldGUI.SetActive(true);
				// Steady phase of YieldDuration - 6 seconds; the indicator then blinks in
				// half-second steps for 6 seconds before the effect ends.
				yield return new WaitForSeconds(YieldDuration - 6);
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
				GetComponent<AudioSource>().volume = 1;
				GetComponent<AudioSource>().pitch = 1;
				GetComponent<AudioSource>().PlayOneShot(PickUpSound);
				Destroy(other.gameObject);
				newpos = myTransform.position;
				newpos.z = newpos.z - 40f;
				turbo1.enabled = true;
				turbo2.enabled = true;
				// Changes velocity.z by -5 when the effect starts; the end of the effect adds the
				// 5 back.
				float slowerZ = GetComponent<Rigidbody>().velocity.z - 5;
				Vector3 velocity = GetComponent<Rigidbody>().velocity;
				velocity.z = slowerZ;
				GetComponent<Rigidbody>().velocity = velocity;
				CurrentlyInvisible = true;
				// Puts shader2 on the body; the texture change waits one frame.
				Shader curshader = carbody.GetComponent<Renderer>().material.shader;
				curshader = shader2;
				carbody.GetComponent<Renderer>().material.shader = curshader;
				yield return new WaitForEndOfFrame();
				carbody.material.mainTexture = MyMaterial[15];
				carwheel01.material.mainTexture = MyMaterial[15];
				carwheel02.material.mainTexture = MyMaterial[15];
				InvisibleGUI.SetActive(true);
				// A trigger collider does not collide physically, so the body passes through cars;
				// CurrentlyInvisible also makes OnCollisionEnter ignore car hits.
				GetComponent<Collider>().isTrigger = true;
				yield return new WaitForSeconds(InvisibleDuration - 6);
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
				turbo1.enabled = false;
				turbo2.enabled = false;
				float fasterZ = GetComponent<Rigidbody>().velocity.z + 5;
				velocity = GetComponent<Rigidbody>().velocity;
				velocity.z = fasterZ;
				GetComponent<Rigidbody>().velocity = velocity;
				InvisibleGUI.SetActive(false);
				GetComponent<Collider>().isTrigger = false;
				CurrentlyInvisible = false;
				// Restores shader1 and, one frame later, the car's own texture on body and wheels.
				carbody.GetComponent<Renderer>().material.shader = shader1;
				yield return new WaitForEndOfFrame();
				carbody.material.mainTexture = MyMaterial[CarColor];
				carwheel01.material.mainTexture = MyMaterial[CarColor];
				carwheel02.material.mainTexture = MyMaterial[CarColor];
			}
			else if (other.gameObject.tag == "Glass")
			{
				other.gameObject.SendMessage("BreakGlass", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// Ends the run once: smashed is set before the first wait, so later calls do nothing. It stops
	/// road and police, plays the crash, frees the wheels as physics bodies and switches to a
	/// looping fire sound with a fire effect. It then reveals distance, time, earnings and bonus
	/// half a second apart, saves Cash and disables this component.
	/// </summary>
	public virtual IEnumerator Detonate() 
	{
		if (!smashed)
		{
			RoadController.SendMessage("GameEnded");
			Police.SendMessage("GameEnded");
			myAnimation.wrapMode = WrapMode.Once;
			myAnimation["Bike2Crash"].speed = 1;
			myAnimation.Play("Bike2Crash");
			// Each wheel graphic gets its own body and is unparented, so it falls away from the
			// bike.
			wheelFR.gameObject.AddComponent<Rigidbody>();
			wheelFR.gameObject.AddComponent<Collider>();
			wheelBR.gameObject.AddComponent<Rigidbody>();
			wheelBR.gameObject.AddComponent<Collider>();
			wheelFR.parent = null;
			wheelBR.parent = null;
			smashed = true;
			turbo1.enabled = false;
			turbo2.enabled = false;
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().PlayOneShot(carexplode);
			camera1.GetComponent<AudioSource>().Stop();
			handbrake = 1f;
			motor = 0;
			GetComponent<AudioSource>().volume = 1;
			GetComponent<AudioSource>().pitch = 1;
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().clip = carburning;
			if (!GetComponent<AudioSource>().isPlaying)
			{
				GetComponent<AudioSource>().Play();
			}
			Vector3 firepos = myTransform.position;
			firepos.y = firepos.y + 0.847f;
			GameObject clone = (GameObject) Instantiate(carfire, firepos, myTransform.rotation);
			clone.transform.parent = myTransform;
			GetComponent<AudioSource>().PlayOneShot(FinishFireWorksSND);
			handbrake = 1f;
			yield return new WaitForSeconds(1f);
			GetComponent<AudioSource>().PlayOneShot(scorecount);
			finishlinestats.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().PlayOneShot(scorecount);
			totaldistance.text = string.Empty + trip + " km";
			totaldistance.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().PlayOneShot(scorecount);
			totaltime.text = string.Empty + minutes + ":" + secondsconverted;
			totaltime.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().PlayOneShot(scorecount);
			cashearned.text = "$" + CashEarned;
			cashearned.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().PlayOneShot(scorecount);
			GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			// The bonus is trip × whole minutes, rounded: trip 12.3 after 2 minutes gives 25, and
			// under one minute it is 0.
			bonus.text = "$" + Mathf.RoundToInt(trip * minutes);
			bonus.gameObject.SetActive(true);
			Cash += Mathf.RoundToInt(trip * minutes);
			PlayerPrefs.SetInt("Cash", Cash);
			camera1.gameObject.SendMessage("rotate", SendMessageOptions.DontRequireReceiver);
			Time.timeScale = 1;
			// Disabling stops Update and FixedUpdate; coroutines that are already running keep
			// going.
			this.enabled = false;
		}
	}
	
	/// <summary>
	/// Saves the current Cash.
	/// </summary>
	public virtual void WinGame() 
	{
		endrace();
		PlayerPrefs.SetInt("Cash", Cash);
	}
	
	/// <summary>
	/// Waits half a second, restores time scale and loads the "Menu" scene; loadrestart does the
	/// same for the current scene.
	/// </summary>
	public virtual IEnumerator loadmenu() 
	{
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 1;
		Application.LoadLevel("Menu");
	}
	
	public virtual IEnumerator loadrestart() 
	{
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// Starts the three spawners; each first fires after one interval and then repeats at that
	/// interval. The intervals are read at this call, so the values loaded in Start apply only if
	/// Main runs after Start has loaded them.
	/// </summary>
	public virtual void Main() 
	{
		InvokeRepeating("MakeCoins", CoinsHowOften, CoinsHowOften);
		InvokeRepeating("MakeInvisible", PickUpInvisibleHowOften, PickUpInvisibleHowOften);
		InvokeRepeating("MagnitizedCoins", PickUpMagnitizeHowOften, PickUpMagnitizeHowOften);
	}
}
